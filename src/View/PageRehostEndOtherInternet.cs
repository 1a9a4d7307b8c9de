/*
 * Shows the closing page of a rehost whose data must be carried to another computer that has
 * Internet access. On each activation it records the InternetOnAnotherComputer connection type,
 * clears the page history, and works out from the rehost results which licensing technologies were
 * involved. It then shows the fixed headline and a message built from the transport file path in a
 * read-only text box. The go-to button asks the action handler to browse the folder that holds
 * that same transport file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The page which represents the end of the rehost process for a InternetOnAnotherComputer connection it contains:
    ///  a rehast explanation about InternetOnAnotherComputer
    /// </summary>
    ///  ---------------------------------------------------------------------------------
    /// |>PREVIOUS  NEXT          About \ Help \ Support                                  |
    ///  ---------------------------------------------------------------------------------
    /// |                                   SolviTo Activation Manager                |
    /// |                                                                                 |
    /// |    Rehost Data File has been Successfully Created                               |
    /// |    You must now bring the created file to a computer that is connected to the   |
    /// |    Internet. On that computer, use the "Next" button, locate the data file you  |                                                                       
    /// |    created, and continue through the process to complete the rehost.            |
    /// |                                                                                 |    
    /// |    Specified data file: (Text Box with Created File Location)                   |    
    /// |    (not changeable)                                         (Go to Button)      |
    /// |                                                                                 |    
    /// |    Please contact Customer Support if you experience                            |    
    /// |    problems with activation during the rehost process.                          |    
    ///  ---------------------------------------------------------------------------------
    /// |                                                                      Close      |
    ///  ---------------------------------------------------------------------------------
public class PageRehostEndOtherInternet : PageBaseStepper
    {
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label labelHeadline;
        private GrowableTextBox textBoxLocation;
        private Label label2;
        private Button buttonGoToLocation;
        private Label label3;

        /// <summary>
        /// Starts as FLEXnet | CodeMeter, but PageDidBecomeActive resets it on each activation to
        /// only the technologies found in the results.
        /// </summary>
        TorvaZa.SolviTo.FTACore.TechSupportedFlags techRehosted =
            TorvaZa.SolviTo.FTACore.TechSupportedFlags.FLEXnet | TorvaZa.SolviTo.FTACore.TechSupportedFlags.CodeMeter;

        //--------------------------------------------------------------------------
        public PageRehostEndOtherInternet(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }


        //--------------------------------------------------------------------------
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleRehostEndOtherInternet; }
        }


        //--------------------------------------------------------------------------
        public override PageID GetPageID
        {
            get { return PageID.RehostEndOtherInternet; }
        }


        //--------------------------------------------------------------------------
        public override void PageDidBecomeActive()
        {
            actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnAnotherComputer);
            ClearHistory();

            // Example: results with one FLEXnet entry and no CodeMeter entry leave FLEXnet alone;
            // an empty list leaves None.
            techRehosted = TechSupportedFlags.None;
            List<RehostInfo> rehostList = actionHandler.OnGetRehostResults();
            // Find returns the first matching entry or null, so each test asks whether any entry
            // of that technology exists.
            if (rehostList.Find(r => r.IsFlexNet) != null)
            {
                techRehosted |= TechSupportedFlags.FLEXnet;
            }
            if (rehostList.Find(r => r.IsCodeMeter) != null)
            {
                techRehosted |= TechSupportedFlags.CodeMeter;
            }

            labelHeadline.Text = Strings.DisconnectedRehostEndHeadline; // It's better not to make it a dynamic label anymore as it requires localization for each language...
            // The path is formatted into a message string, so the box shows the whole message
            // rather than the bare path.
            textBoxLocation.Text = string.Format(Strings.DataFileCreatedMessage, actionHandler.OnGetTransportFile());

        }

        
        //--------------------------------------------------------------------------
        private void buttonGoToLocation_Click(object sender, EventArgs e)
        {
            // Navigate to containing Directory
            actionHandler.OnBrowseDirectory(this, Path.GetDirectoryName(actionHandler.OnGetTransportFile()));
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRehostEndOtherInternet));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.labelHeadline = new Label();
            this.textBoxLocation = new GrowableTextBox();
            this.label3 = new Label();
            this.buttonGoToLocation = new Button();
            this.label2 = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.labelHeadline);
            this.flowLayoutPanel1.Controls.Add(this.textBoxLocation);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.buttonGoToLocation);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // labelHeadline
            // 
            resources.ApplyResources(this.labelHeadline, "labelHeadline");
            this.labelHeadline.Name = "labelHeadline";
            // 
            // textBoxLocation
            // 
            resources.ApplyResources(this.textBoxLocation, "textBoxLocation");
            this.textBoxLocation.BackColor = Color.White;
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.ReadOnly = true;
            this.textBoxLocation.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // buttonGoToLocation
            // 
            resources.ApplyResources(this.buttonGoToLocation, "buttonGoToLocation");
            this.buttonGoToLocation.BackColor = SystemColors.ButtonFace;
            this.buttonGoToLocation.Name = "buttonGoToLocation";
            this.buttonGoToLocation.UseVisualStyleBackColor = false;
            this.buttonGoToLocation.Click += new EventHandler(this.buttonGoToLocation_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // PageRehostEndOtherInternet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "PageRehostEndOtherInternet";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
