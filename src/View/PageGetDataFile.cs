/*
 * A wizard step page that asks for a folder and a file name for the transport data file and checks
 * them before the wizard moves on. The constructor pushes a default file name to the handler.
 * Activation pushes the handler's default folder and sets the prompt. Every text edit posts
 * "NextStepEnableUpdated" and refreshes the prompt. IsNextStepEnabled both validates the inputs
 * and stores them in the handler, then applies a per-context check on what data the handler
 * already holds. NavigateToNextPageApproved stores the path once more and then reads the file if
 * it exists, or writes a new one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	public class PageGetDataFile : PageBaseStepper
	{
		/// <summary>
		/// Set once in the constructor. It selects the page ID, the enable rule in
		/// IsNextStepEnabledByPageContext and the prompt text.
		/// </summary>
		DataTransportContext pageContext;
		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
		private System.Windows.Forms.Label labelPrompt;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxFileLocation;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxFileName;
		#endregion

		public PageGetDataFile(PageBase parentPage, IUserActionHandler actionHandler, DataTransportContext context)
			: base(parentPage, actionHandler)
		{
			InitializeComponent();
			pageContext = context;

			// The same default name goes to the handler and to the text box, so the two agree
			// before the user types anything.
			string fileName = Strings.DefaultTransportFileName;
			actionHandler.OnSetDataFileName(fileName);
			textBoxFileName.Text = fileName;
		}

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleGetDataFile; }
		}

		public override PageID GetPageID
		{
			get
			{
				// This default is returned for any context the switch does not list.
				PageID pageID = PageID.GetNewActivationStepGetDataFile;
				switch (pageContext)
				{
					case DataTransportContext.DisconnectedRefresh:
						pageID = PageID.RefreshGetDataFile;
						break;

					case DataTransportContext.BorrowByFileGet:
					case DataTransportContext.BorrowByFileUpdate:
					case DataTransportContext.BorrowByFileImport:
					case DataTransportContext.BorrowByFileReceipt:
						pageID = PageID.BorrowByFileGetDataFile;
						break;

					case DataTransportContext.ReturnByFileSelect:
					case DataTransportContext.ReturnByFileUpdate:
					case DataTransportContext.ReturnByFileImport:
					case DataTransportContext.ReturnByFileReceipt:
						pageID = PageID.ReturnByFileGetDataFile;
						break;
				}
				return pageID;
			}
		}

		public override void PageDidBecomeActive()
		{
			// Each activation replaces the location box with the handler's default folder and
			// stores that same folder back in the handler, which discards an earlier choice.
			string location = actionHandler.GetDefaultDataFileLocation();
			actionHandler.OnSetDataFilePath(location);
			textBoxFileLocation.Text = location;
			SetLabelPromptByPageContext();
		}

		public override bool IsNextStepEnabled
		{
			get 
			{
				// Because of short-circuiting, StoreDataFilePathAndName runs only when both boxes
				// hold more than white space. Each read of this property stores the path and name
				// in the handler, and shows an error box when Path.Combine rejects them.
				bool enable = !string.IsNullOrWhiteSpace(textBoxFileLocation.Text) &&
							  !string.IsNullOrWhiteSpace(textBoxFileName.Text) &&
							  StoreDataFilePathAndName();
                // The per-context check runs only after the boxes are filled and the path is
                // valid.
                if (enable)
                    enable = IsNextStepEnabledByPageContext(pageContext); 
                return enable;
			}
		}

		/// <summary>
		/// Contexts the switch does not list, such as DisconnectedRefresh, return true. For
		/// example, BorrowByFileGet is enabled only when the handler reports no existing borrow
		/// bindings and no existing container updates; if either exists, the result is false.
		/// </summary>
		private bool IsNextStepEnabledByPageContext(DataTransportContext pageContext)
		{
			bool enable = true;
			switch (pageContext)
			{
				case DataTransportContext.BorrowByFileGet:
					bool noBindings = !actionHandler.DoBorrowByFileBindingsExist();
					bool noRequests = !actionHandler.DoBorrowByFileContainerUpdatesExist();
					enable = noBindings && noRequests;
					break;

				case DataTransportContext.BorrowByFileUpdate:
					enable = actionHandler.DoBorrowByFileBindingsExist();
					break;

				case DataTransportContext.BorrowByFileImport:
					enable = actionHandler.DoBorrowByFileUpdatesExist();
					break;

				case DataTransportContext.BorrowByFileReceipt:
					enable = actionHandler.DoBorrowByFileReceiptsExist();
					break;

				case DataTransportContext.ReturnByFileSelect:
					// ReturnByFileSelect blocks the step while container updates exist, and that
					// state is checked through the borrow-by-file query.
					enable = !actionHandler.DoBorrowByFileContainerUpdatesExist();
					break;

				case DataTransportContext.ReturnByFileUpdate:
					enable = actionHandler.DoReturnByFileContextsExist();
					break;

				case DataTransportContext.ReturnByFileImport:
					enable = actionHandler.DoReturnByFileUpdatesExist();
					break;

				case DataTransportContext.ReturnByFileReceipt:
					enable = actionHandler.DoReturnByFileReceiptsExist();
					break;
			}
			return enable;
		}

		private void SetLabelPromptByPageContext()
		{
			string prompt = Strings.DefaultGetDataFileLabelPrompt;
			// The same context check that gates the Next step also picks the prompt, so the prompt
			// explains why the step is blocked. DisconnectedRefresh is never blocked by that
			// check, so it always gets the refresh prompt through the else branch.
			if (!IsNextStepEnabledByPageContext(pageContext))
			{
				switch (pageContext)
				{
					case DataTransportContext.DisconnectedRefresh:
						prompt = Strings.RefreshDisconnectedGetDataFile;
						break;

					case DataTransportContext.BorrowByFileGet:
						prompt = Strings.BorrowByFileNotEmpty;
						break;

					case DataTransportContext.BorrowByFileUpdate:
						prompt = Strings.BorrowByFileNoBindings;
						break;

					case DataTransportContext.BorrowByFileImport:
						prompt = Strings.BorrowByFileNoBorrowUpdate;
						break;

					case DataTransportContext.BorrowByFileReceipt:
						prompt = Strings.BorrowByFileNoBorrowReceipt;
						break;

					case DataTransportContext.ReturnByFileSelect:
						prompt = Strings.ReturnByFileNotEmpty;
						break;

					case DataTransportContext.ReturnByFileUpdate:
						prompt = Strings.ReturnByFileNoReturnContext;
						break;

					case DataTransportContext.ReturnByFileImport:
						prompt = Strings.ReturnByFileNoReturnUpdate;
						break;

					case DataTransportContext.ReturnByFileReceipt:
						prompt = Strings.ReturnByFileNoReturnReceipt;
						break;
				}
			}
			else
			{
				switch (pageContext)
				{
					case DataTransportContext.DisconnectedRefresh:
						prompt = Strings.RefreshDisconnectedGetDataFile;
						break;

					case DataTransportContext.BorrowByFileGet:
						prompt = Strings.BorrowByFileStep1LabelPrompt;
						break;

					case DataTransportContext.BorrowByFileUpdate:
					case DataTransportContext.BorrowByFileImport:
					case DataTransportContext.BorrowByFileReceipt:
						prompt = Strings.BorrowByFileGetDataFileLabelPrompt;
						break;

					case DataTransportContext.ReturnByFileSelect:
						prompt = Strings.ReturnByFileStep1LabelPrompt;
						break;

					case DataTransportContext.ReturnByFileUpdate:
					case DataTransportContext.ReturnByFileImport:
					case DataTransportContext.ReturnByFileReceipt:
						prompt = Strings.ReturnByFileGetDataFileLabelPrompt;
						break;
				}
			}
			this.labelPrompt.Text = prompt;
		}

		/// <summary>
		/// Perform. steps and calculations required for navigating "Next..."
		/// </summary>
		/// <returns>Returns true if the only has authority to navigate to the next page.</returns>
		public override bool NavigateToNextPageApproved()
		{
			// Verify the file path/name once more

			bool keepGoing = StoreDataFilePathAndName();
			// The file check runs only when the path and name were stored without error.
			if (keepGoing)
			{
				keepGoing = WriteVerifyFilePathAndName();
			}
			return keepGoing;
		}

		private bool WriteVerifyFilePathAndName()
		{
			// The name is trimmed and given an .xml extension unless it already ends in one,
			// compared without regard to case. For example, "data " becomes "data.xml", while
			// "DATA.XML" stays as it is.
			string fileName = this.textBoxFileName.Text.Trim();
			if (!fileName.ToLower().EndsWith(".xml"))
			{
				fileName += ".xml";
			}

			string fullPathFile = System.IO.Path.Combine(textBoxFileLocation.Text.Trim(), fileName);
            try
            {
				// An existing file is first opened with FileMode.Open and closed again, which
				// throws if the file cannot be opened. It is then read as a TransportFile, so a
				// file that fails the read also stops navigation.
				if (File.Exists(fullPathFile))
				{
					FileStream fileCheck = new FileStream(fullPathFile, FileMode.Open);
					fileCheck.Close();

					TransportFile check = new TransportFile(fullPathFile);
					check.Read();
				}
				else
				{
					// When no file exists, a new TransportFile is written at the path, so the
					// folder must be writable before the wizard can continue.
					TransportFile create = new TransportFile(fullPathFile);
					create.Write();
				}
			}
			catch (Exception ex)
			{
				// Any exception from the open, read or write is shown with its own message, and
				// navigation is refused.
				MessageBox.Show(this, ex.Message, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the name the same way as WriteVerifyFilePathAndName. It uses Path.Combine only as
		/// a check on the inputs and discards the result. Only ArgumentException is caught; other
		/// exceptions propagate.
		/// </summary>
		private bool StoreDataFilePathAndName()
		{
			string fileName = this.textBoxFileName.Text.Trim();
			if (!fileName.ToLower().EndsWith(".xml"))
			{
				fileName += ".xml";
			}

			string location = this.textBoxFileLocation.Text.Trim();

			try
			{
				System.IO.Path.Combine(location, fileName);
			}
			catch (ArgumentException)
			{
				MessageBox.Show(this, Strings.DataFilePathInvalid, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// The trimmed location and the name with .xml added are stored, so the handler never
			// receives the raw box text.
			actionHandler.OnSetDataFilePath(location);
			actionHandler.OnSetDataFileName(fileName);
			return true;
		}

		#region Event Handlers

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using FolderBrowserDialog browserDialog = new FolderBrowserDialog();
			browserDialog.RootFolder = Environment.SpecialFolder.Desktop;
			// The dialog opens at the folder currently in the box. Cancelling leaves the box
			// unchanged.
			browserDialog.SelectedPath = textBoxFileLocation.Text;
			browserDialog.Description = Strings.DataFolderBrowserPrompt;
			DialogResult result = browserDialog.ShowDialog(this);
			if (DialogResult.OK == result)
			{
				// Setting Text raises textBoxes_TextChanged, which posts the enable notification
				// and refreshes the prompt.
				textBoxFileLocation.Text = browserDialog.SelectedPath;
			}
		}


		#endregion

		/// <summary>
		/// Wired to both text boxes. Observers of "NextStepEnableUpdated" can then re-read
		/// IsNextStepEnabled, and that read stores the path and name again.
		/// </summary>
		private void textBoxes_TextChanged(object sender, EventArgs e)
		{
			NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
			SetLabelPromptByPageContext();
		}

		private void textBoxFilePath_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keystrokes in the location box go to KeyFilter.FilePath, and the name box uses
			// KeyFilter.FileName below.
			KeyFilter.FilePath(sender, e);
		}

		private void textBoxFileName_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyFilter.FileName(sender, e);
		}

		#region Code generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGetDataFile));
			this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelPrompt = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxFileLocation = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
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
			this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 2);
			this.tableLayoutPanelOuter.Controls.Add(this.textBoxFileName, 1, 2);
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
			this.textBoxFileLocation.TextChanged += new System.EventHandler(this.textBoxes_TextChanged);
			this.textBoxFileLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFilePath_KeyPress);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// textBoxFileName
			// 
			resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.TextChanged += new System.EventHandler(this.textBoxes_TextChanged);
			this.textBoxFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileName_KeyPress);
			// 
			// PageGetDataFile
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanelOuter);
			this.Name = "PageGetDataFile";
			this.tableLayoutPanelOuter.ResumeLayout(false);
			this.tableLayoutPanelOuter.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
