/*
 * Lets the user choose the transport file for a refresh, either by typing a path or with a browse
 * dialog, and controls whether the wizard can move on. The text box holds the path: each change is
 * passed to the action handler and a notification is posted, and IsNextStepEnabled checks the file
 * again on every read. The isInitiationPhase flag, fixed at construction, splits two uses. In the
 * initiation phase the page only shows the initiation texts and lets the user continue. Otherwise
 * it requires the file to contain updates and imports them before the page can be left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Resources;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.Properties;

namespace TorvaZa.SolviTo.FTAManager.View
{
	public class PageRefreshGetTransportFileName : PageBaseStepper
	{
		#region Instance Data Members

		/// <summary>
		/// Set once by the constructor; true skips both the update check and the import.
		/// </summary>
		private bool isInitiationPhase;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel tableLayoutPanelOuter;
		private Button buttonBrowse;
		private Label labelPrompt;
		private Label label2;
		private TextBox textBoxFileLocation;
		private Label labelExplanation;

		#endregion

		#region Constructors

		public PageRefreshGetTransportFileName(PageBase parentPage, IUserActionHandler actionHandler, bool isInitiationPhase)
			: base(parentPage, actionHandler)
		{
			this.isInitiationPhase = isInitiationPhase;
			InitializeComponent();
		}
		
		#endregion

		#region Public Methods


		#region PageBase Overrides

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleRefreshGetTransportFileName; }
		}

		public override PageID GetPageID
		{
			get { return PageID.RefreshGetTransportFileName; }
		}

		public override void PageDidBecomeActive()
		{
			// Set our rehost connection type to internet on another computer 
			// since that is the only type we support.
			this.actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnAnotherComputer);
			// If this changes the text, TextChanged fires, which writes the path back to the
			// handler and posts the notification.
			this.textBoxFileLocation.Text = this.actionHandler.OnGetTransportFile();
			// Called here only to set the labels; the returned value is not used.
			this.CheckForUpdatesAndSetProperRefreshLabels(this.textBoxFileLocation.Text);
		}

		/// <summary>
		/// Returns true in the initiation phase without looking at the file. Otherwise it returns
		/// whether the file named in the text box holds ImportAndApply updates. Both completion
		/// branches show the same prompt and differ only in the explanation.
		/// </summary>
		private bool CheckForUpdatesAndSetProperRefreshLabels(string fileLocation)
		{
			if (this.isInitiationPhase)
			{
				this.labelPrompt.Text = Strings.RefreshInitiationGetFilePrompt;
				this.labelExplanation.Text = Strings.RefreshInitiationGetFileExplanation;
			}
			else
			{
				bool containsUpdates = this.actionHandler.DoesTransportFileContainUpdates(this.textBoxFileLocation.Text, ContainerUpdateType.ImportAndApply);
				if (containsUpdates)
				{
					this.labelPrompt.Text = Strings.RefreshCompletionGetFilePrompt;
					this.labelExplanation.Text = Strings.RefreshCompletionGetFileExplanation;
					return containsUpdates;

				}
				else
				{
					this.labelPrompt.Text = Strings.RefreshCompletionGetFilePrompt;
					this.labelExplanation.Text = Strings.RefreshDisconnectedGetDataFileNoValidUpdate;
					return containsUpdates;
				}
			}
			return true;
		}


		#endregion
		#region PageBaseSteppper overrides

		/// <summary>
		/// Each read checks the file again and rewrites both labels, so the texts follow the
		/// current path.
		/// </summary>
		public override bool IsNextStepEnabled
		{
			get
			{
				return this.CheckForUpdatesAndSetProperRefreshLabels(this.textBoxFileLocation.Text);
			}
		}

		public override bool NavigateToNextPageApproved()
		{
			// PageDidBecomeActive sets this connection type, so the access check runs in normal
			// use, on the stored path that TextChanged keeps equal to the text box.
			if (ConnectionType.InternetOnAnotherComputer == this.actionHandler.OnGetRehostConnectionType())
			{
				string errorText = TransportFile.ValidateTransportFileAccess(this.actionHandler.OnGetTransportFile());
				// Non-empty error text means the file cannot be used: the message is shown and
				// navigation is refused.
				if (!string.IsNullOrEmpty(errorText))
				{
					MessageBox.Show(this, errorText, Strings.CaptionTransportFileError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

			if (!this.isInitiationPhase)
			{
				// Outside the initiation phase the updates are imported before the page is left; a
				// false result keeps the user on this page.
				if (!this.actionHandler.OnImportRefreshUpdatesFromTransportFile(this))
				{
					return false;
				}
			}
			return true;

		}

		#endregion
		#endregion

		#region Private Methods

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.CheckFileExists = false;		// create the file if it doesn't already exist
			fileDialog.Multiselect = false;
			// GetFileName and GetDirectoryName throw on a path with invalid characters. In that
			// case the dialog starts from the default data file, as the handler's stored path is
			// the same text.
			try
			{
				fileDialog.FileName = System.IO.Path.GetFileName(this.textBoxFileLocation.Text);
				fileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.textBoxFileLocation.Text);
			}
			catch (Exception ex)
			{
				Tracer.TraceVerbose(ex.Message);
				fileDialog.FileName = Strings.DefaultTransportFileName;
				fileDialog.InitialDirectory = this.actionHandler.GetDefaultDataFileLocation();
			}

			fileDialog.DefaultExt = "xml";
			// Only .xml files are listed, and with AddExtension and DefaultExt a name typed
			// without an extension gets .xml appended.
			fileDialog.Filter = string.Format("{0} (*.xml)|*.xml", Strings.XmlFiles);
			fileDialog.AddExtension = true;

			// Cancelling leaves the text box, and so the stored path, unchanged.
			if (fileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			// Assigning the text raises TextChanged, which stores the new path and posts the
			// notification.
			this.textBoxFileLocation.Text = fileDialog.FileName;
		}

		private void textBoxFileLocation_TextChanged(object sender, EventArgs e)
		{
			this.actionHandler.OnSetTransportFile(this.textBoxFileLocation.Text);
			// Posted after the handler is updated, so any check that follows sees the new path.
			NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
		}

		private void textBoxFileLocation_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Each key press goes through KeyFilter.FilePath with the original sender and event
			// arguments.
			KeyFilter.FilePath(sender, e);
		}

		#endregion


		#region Protected Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is released only on an explicit dispose, and the base class is called in
			// every case.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageRefreshGetTransportFileName));
			this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelPrompt = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxFileLocation = new System.Windows.Forms.TextBox();
			this.labelExplanation = new System.Windows.Forms.Label();
			this.tableLayoutPanelOuter.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelOuter
			// 
			resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
			this.tableLayoutPanelOuter.Controls.Add(this.buttonBrowse, 2, 1);
			this.tableLayoutPanelOuter.Controls.Add(this.labelPrompt, 0, 0);
			this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanelOuter.Controls.Add(this.textBoxFileLocation, 1, 1);
			this.tableLayoutPanelOuter.Controls.Add(this.labelExplanation, 0, 2);
			this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = false;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelPrompt
			// 
			resources.ApplyResources(this.labelPrompt, "labelPrompt");
			this.tableLayoutPanelOuter.SetColumnSpan(this.labelPrompt, 3);
			this.labelPrompt.Name = "labelPrompt";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// textBoxFileLocation
			// 
			resources.ApplyResources(this.textBoxFileLocation, "textBoxFileLocation");
			this.textBoxFileLocation.Name = "textBoxFileLocation";
			this.textBoxFileLocation.TextChanged += new System.EventHandler(this.textBoxFileLocation_TextChanged);
			this.textBoxFileLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileLocation_KeyPress);
			// 
			// labelExplanation
			// 
			resources.ApplyResources(this.labelExplanation, "labelExplanation");
			this.tableLayoutPanelOuter.SetColumnSpan(this.labelExplanation, 3);
			this.labelExplanation.Name = "labelExplanation";
			// 
			// PageRefreshGetTransportFileName
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanelOuter);
			this.Name = "PageRefreshGetTransportFileName";
			this.tableLayoutPanelOuter.ResumeLayout(false);
			this.tableLayoutPanelOuter.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
