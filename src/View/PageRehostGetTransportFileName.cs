/*
 * Lets the user choose the transport file of a disconnected rehost, in one of two phases fixed at
 * construction. In the initiation phase any path lets the user go on, after a file-access check.
 * In the completion phase the file must contain rehost-data updates, and those updates are
 * imported before the page may be left. The text box holds the path: every change is pushed to the
 * action handler and a "NextStepEnableUpdated" notification is posted. IsNextStepEnabled then
 * checks the box text again and rewrites the prompt and explanation labels. The browse button only
 * fills the box, so its choice goes through the same path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The page which allow the user to choose the exchange file it contains:
    ///  a rehast explanation about the selection
    ///  a label identifying the entry field
    ///  a text box for entering the file location
    ///  a file browse button for selecting an existing file
    /// </summary>
    ///  ---------------------------------------------------------------------------------
    /// |<PREVIOUS  >NEXT          About \ Help \ Support                                 |
    ///  ---------------------------------------------------------------------------------
    /// |                                   SolviTo Activation Manager                |
    /// |                                                                                 |
    /// |    Browse for a data file you have obtained from a disconnected rehost.         |
    /// |                                                                                 |    
    /// |    Data File: (Text Box)                                        (Browse Button) |  
    /// |                                                                                 |    
    /// |    Rehosting enables you to transfer a FLEXnet floating license across          |    
    /// |    computers. For instructions on rehosting in environments without the         |
    /// |    following network connectivity please open help (F1). There are two          |
    /// |    situations to which you can not apply rehosting:                             |    
    /// |     - Computer is connected to the Internet, but RNA is not activated           |    
    /// |     - Computer is not connected to the Internet at all                          |    
    ///  ---------------------------------------------------------------------------------
    /// |                                                                           Close |
    ///  ---------------------------------------------------------------------------------
	public class PageRehostGetTransportFileName : PageBaseStepper
	{
        // The initiation phase is the first part of a successful rehost
        private bool isInitiationPhase = false;
        private DataTransportContext dataTransportContext;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelOuter;
        private Button buttonBrowse;
        private Label labelPrompt;
        private Label label2;
        private TextBox textBoxFileLocation;
        private Label labelExplanation;

        //--------------------------------------------------------------------------
        public PageRehostGetTransportFileName(PageBase parentPage, 
                                              IUserActionHandler actionHandler, 
                                              bool isInitiationPhase, 
                                              DataTransportContext transportContext)
            : base(parentPage, actionHandler)
        {
            // The phase never changes afterwards and decides both the label texts and whether Next
            // imports data.
            this.isInitiationPhase = isInitiationPhase;
            dataTransportContext = transportContext;
            
            InitializeComponent();
        }


        //--------------------------------------------------------------------------
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleRehostGetTransportFileName; }
        }


        //--------------------------------------------------------------------------
        public override PageID GetPageID
        {
            get { return PageID.RehostGetTransportFileName; }
        }


        //--------------------------------------------------------------------------
        public override void PageDidBecomeActive()
        {
            actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnAnotherComputer);
            // Assigning Text raises TextChanged only when the value differs, which writes the same
            // path back to the handler and posts the notification.
            textBoxFileLocation.Text = actionHandler.OnGetTransportFile();
            // The labels are refreshed on every activation, because they depend on the phase and,
            // in completion, on the file's contents.
            CheckForUpdatesAndSetProperRehostLabels(textBoxFileLocation.Text);
        }

        
        //--------------------------------------------------------------------------
        private bool CheckForUpdatesAndSetProperRehostLabels(string fileLocation)
        {
            // In the initiation phase the file is not inspected at all, so Next is enabled even
            // for an empty path.
            if (isInitiationPhase)
            {
                labelPrompt.Text = Strings.RehostInitiationGetFilePrompt;
                labelExplanation.Text = Strings.RehostInitiationGetFileExplanation;
                return true;
            }

            // Completion Phase
            bool containsUpdate = actionHandler.DoesTransportFileContainUpdates(textBoxFileLocation.Text, ContainerUpdateType.RehostData);
            // Both branches set the same prompt, and only the explanation changes to tell the user
            // the file holds no valid rehost update.
            if(containsUpdate)
            {
                labelPrompt.Text = Strings.RehostCompletionGetFilePrompt;             
                labelExplanation.Text = Strings.RehostCompletionGetFileExplanation;
            }
            else
            {
                labelPrompt.Text = Strings.RehostCompletionGetFilePrompt;
                labelExplanation.Text = Strings.RehostDisconnectedGetDataFileNoValidUpdate;
            }
            return containsUpdate;

        }
        //--------------------------------------------------------------------------
        public override bool IsNextStepEnabled
        {
            get
            {
                // Each query of this property calls the handler to inspect the file and rewrites
                // both labels as a side effect.
                return (CheckForUpdatesAndSetProperRehostLabels(textBoxFileLocation.Text));
            }   
        }


        //--------------------------------------------------------------------------
        public override bool NavigateToNextPageApproved()
        {
            // PageDidBecomeActive sets this connection type, so the file-access check normally
            // runs; a non-empty error is shown in a box and keeps the user on this page.
            if (actionHandler.OnGetRehostConnectionType() == ConnectionType.InternetOnAnotherComputer)
            {
                // Validate transport file name.
                string error = TransportFile.ValidateTransportFileAccess(actionHandler.OnGetTransportFile());
                if (!String.IsNullOrEmpty(error))
                {
                    MessageBox.Show(this, error, Strings.CaptionTransportFileError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
           
            
            // Import Rehost Data from Transport File
            if (!isInitiationPhase && !actionHandler.OnImportUpdatesFromTransportFile(this))
            {
                return false;
            }
            return true;
        }


        //--------------------------------------------------------------------------
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using OpenFileDialog ofd = new OpenFileDialog();
            // Lets the user pick a path whose file does not exist yet.
            ofd.CheckFileExists = false;
            ofd.Multiselect = false;
            try
            {
                // Text typed into the box can make the Path calls throw, so the dialog then starts
                // from the default data file (the handler holds the same text).
                ofd.FileName = Path.GetFileName(textBoxFileLocation.Text);
                ofd.InitialDirectory = Path.GetDirectoryName(textBoxFileLocation.Text);
            }
            catch (Exception ex)
            {
                // The Path exception is only traced at verbose level and the dialog falls back to
                // the default name and folder.
                Tracer.TraceVerbose(ex.Message);

                ofd.FileName = Strings.DefaultTransportFileName;
                ofd.InitialDirectory = actionHandler.GetDefaultDataFileLocation();
            }
            // Together with AddExtension, a name typed as "rehost" is returned as "rehost.xml".
            ofd.DefaultExt = "xml";
            ofd.Filter = Strings.XmlFiles + " (*.xml)|*.xml";
            ofd.AddExtension = true;
            // Cancelling leaves the box and the handler's path unchanged.
            if (ofd.ShowDialog(this) != DialogResult.OK) return;
            // Setting the text goes through TextChanged, so the handler and the Next-button state
            // are updated as if the path had been typed.
            textBoxFileLocation.Text = ofd.FileName;
        }


        //--------------------------------------------------------------------------
        private void textBoxFileLocation_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke pushes the partial path to the handler, so the handler always holds
            // what the box shows; the notification then triggers the update check again.
            actionHandler.OnSetTransportFile(textBoxFileLocation.Text);
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }


        //--------------------------------------------------------------------------
        private void textBoxFileLocation_KeyPress(object sender, KeyPressEventArgs e)
        {
            KeyFilter.FilePath(sender, e);
        }


        //--------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //--------------------------------------------------------------------------
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRehostGetTransportFileName));
            this.tableLayoutPanelOuter = new TableLayoutPanel();
            this.buttonBrowse = new Button();
            this.labelPrompt = new Label();
            this.label2 = new Label();
            this.textBoxFileLocation = new TextBox();
            this.labelExplanation = new Label();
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
            this.buttonBrowse.BackColor = SystemColors.ButtonFace;
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = false;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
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
            this.textBoxFileLocation.TextChanged += new EventHandler(this.textBoxFileLocation_TextChanged);
            this.textBoxFileLocation.KeyPress += new KeyPressEventHandler(this.textBoxFileLocation_KeyPress);
            // 
            // labelExplanation
            // 
            resources.ApplyResources(this.labelExplanation, "labelExplanation");
            this.tableLayoutPanelOuter.SetColumnSpan(this.labelExplanation, 3);
            this.labelExplanation.Name = "labelExplanation";
            // 
            // PageRehostGetTransportFileName
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageRehostGetTransportFileName";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
