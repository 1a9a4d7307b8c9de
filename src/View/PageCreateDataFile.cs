/*
 * A wizard step page that shows where the data file will be written and lets the user open that
 * location. The DataTransportContext given to the constructor is kept in pageContext and chooses
 * the label texts, the page ID and whether activation starts a refresh. In the disconnected
 * refresh context, PageDidBecomeActive subscribes to "BindingsUpdated" and then asks the handler
 * for a binding refresh. When that notification arrives, OnBindingsRefreshed unsubscribes and
 * passes the returned bindings, then the refresh list, to the handler to be written.
 */
using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	public class PageCreateDataFile : PageBaseStepper
	{
		internal BindingCollection bindings;
		/// <summary>
		/// Set once in the constructor and read by the label setup, GetPageID, PageDidBecomeActive
		/// and OnBindingsRefreshed.
		/// </summary>
		DataTransportContext pageContext;

		#region Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private GrowableTextBox textBoxLocation;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelOuter;
		private System.Windows.Forms.Button buttonGoToLocation;
		private System.Windows.Forms.Label label3;

		#endregion

		public PageCreateDataFile(PageBase parentPage, IUserActionHandler actionHandler, DataTransportContext context)
			: base(parentPage, actionHandler)
		{
			InitializeComponent();
			pageContext = context;
			// Contexts not matched here, such as the receipt contexts, keep the designer resource
			// texts on both labels. DisconnectedRefresh changes only label3, so label1 keeps its
			// resource text.
			if (context == DataTransportContext.DisconnectedRefresh)
			{
				label3.Text = Strings.RefreshNextStepLabel;
			}
			else if (context == DataTransportContext.BorrowByFileGet)
			{
				// borrow
				label1.Text = Strings.BorrowByFileHintLabel;
				label3.Text = Strings.BorrowByFileNextStepLabel;
			}
			else if (context == DataTransportContext.BorrowByFileUpdate)
			{
				// borrow into floating/local node
				label1.Text = Strings.BorrowByFileUpdateHintLabel;
				label3.Text = Strings.BorrowByFileUpdateNextStepLabel;
			}
			else if (context == DataTransportContext.BorrowByFileImport)
			{
				// borrow into floating/local node	-- fulfillment for borrow by file update
				label1.Text = Strings.BorrowByFileImportUpdateHintLabel;
				label3.Text = Strings.BorrowByFileImportUpdateNextStepLabel;
			}
			else if (context == DataTransportContext.ReturnByFileSelect)
			{
				// return borrowed bindings
				label1.Text = Strings.ReturnByFileSelectHintLabel;
				label3.Text = Strings.ReturnByFileSelectNextStepLabel;
			}
			else if (context == DataTransportContext.ReturnByFileUpdate)
			{
				// return activations through system container
				label1.Text = Strings.ReturnByFileUpdateHintLabel;
				label3.Text = Strings.ReturnByFileUpdateNextStepLabel;
			}
			else if (context == DataTransportContext.ReturnByFileImport)
			{
				// return activation by import
				label1.Text = Strings.ReturnByFileImportHintLabel;
				label3.Text = Strings.ReturnByFileImportNextStepLabel;
			}
		}

		public override string PageNavigationTitle
		{
			get{ return Strings.NavTitleCreateDataFile; }
		}

		public override PageID GetPageID
		{
			get
			{
				// This default is returned for any context the switch does not list.
				PageID pageID = PageID.GetNewActivationStepCreateDataFile;
				switch (pageContext)
				{
					case DataTransportContext.DisconnectedRefresh:
						pageID = PageID.RefreshCreateDataFile;
						break;

					case DataTransportContext.BorrowByFileGet:
					case DataTransportContext.BorrowByFileUpdate:
					case DataTransportContext.BorrowByFileImport:
					case DataTransportContext.BorrowByFileReceipt:
						pageID = PageID.BorrowByFileCreateDataFile;
						break;

					case DataTransportContext.ReturnByFileSelect:
					case DataTransportContext.ReturnByFileUpdate:
					case DataTransportContext.ReturnByFileImport:
					case DataTransportContext.ReturnByFileReceipt:
						pageID = PageID.ReturnByFileCreateDataFile;
						break;
				}
				return pageID;
			}
		}

		public override void PageDidBecomeActive()
		{
			ClearHistory();
			if (pageContext == DataTransportContext.DisconnectedRefresh)
			{
				// The observer is registered before the refresh request so that a notification
				// posted during the request still reaches this page.
				NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
				actionHandler.OnBindingRefreshRequest();
			}
			// The handler's data file spec is placed into the DataFileLocationText format string
			// for the read-only location box.
			this.textBoxLocation.Text = string.Format(Strings.DataFileLocationText, actionHandler.OnGetDataFileSpec());
		}

		/// <summary>
		/// Perform. steps and calculations required for navigating "Next..."
		/// </summary>
		/// <returns>Returns true if the only has authority to navigate to the next page.</returns>
		public override bool NavigateToNextPageApproved()
		{
			// This page runs no checks before it allows moving to the next step.
			return true;
		}

		#region Event Handlers

		private void buttonGoToLocation_Click(object sender, EventArgs e)
		{
			actionHandler.OnBrowseDataFileDirectory(this);
		}

		#endregion

		#region Internal Helpers

		private void OnBindingsRefreshed(object sender, NotificationEventArgs e)
		{
			// Unsubscribing first means the handler runs only once for each activation, because
			// PageDidBecomeActive adds the observer again every time the page becomes active.
			NotificationCenter.RemoveObserver(this, "BindingsUpdated");

			// The "as" cast gives null when the entry is missing or is not a BindingCollection. In
			// that case nothing is written for bindings, but the refresh list below is still
			// fetched and written.
			bindings = e["LocalBindings"] as BindingCollection;
			if (bindings != null)
			{
				actionHandler.OnWriteDataFile(bindings);
			}
			if (pageContext == DataTransportContext.DisconnectedRefresh)
			{
				// In the refresh context the refresh list is written after the bindings, so the
				// writes reach the handler in that order.
				RefreshList requests = actionHandler.OnGetRefreshList(true);
				if (requests != null)
				{
					actionHandler.OnWriteDataFile(requests);
				}
			}
		}

		#endregion

		#region Code generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageCreateDataFile));
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxLocation = new TorvaZa.SolviTo.FTAManager.View.GrowableTextBox();
			this.flowLayoutPanelOuter = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonGoToLocation = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.flowLayoutPanelOuter.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// textBoxLocation
			// 
			resources.ApplyResources(this.textBoxLocation, "textBoxLocation");
			this.textBoxLocation.BackColor = System.Drawing.Color.White;
			this.textBoxLocation.Name = "textBoxLocation";
			this.textBoxLocation.ReadOnly = true;
			this.textBoxLocation.TabStop = false;
			// 
			// flowLayoutPanelOuter
			// 
			this.flowLayoutPanelOuter.Controls.Add(this.textBoxLocation);
			this.flowLayoutPanelOuter.Controls.Add(this.label1);
			this.flowLayoutPanelOuter.Controls.Add(this.buttonGoToLocation);
			this.flowLayoutPanelOuter.Controls.Add(this.label3);
			resources.ApplyResources(this.flowLayoutPanelOuter, "flowLayoutPanelOuter");
			this.flowLayoutPanelOuter.Name = "flowLayoutPanelOuter";
			// 
			// buttonGoToLocation
			// 
			resources.ApplyResources(this.buttonGoToLocation, "buttonGoToLocation");
			this.buttonGoToLocation.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonGoToLocation.Name = "buttonGoToLocation";
			this.buttonGoToLocation.UseVisualStyleBackColor = false;
			this.buttonGoToLocation.Click += new System.EventHandler(this.buttonGoToLocation_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// PageCreateDataFile
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.flowLayoutPanelOuter);
			this.Name = "PageCreateDataFile";
			this.flowLayoutPanelOuter.ResumeLayout(false);
			this.flowLayoutPanelOuter.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
