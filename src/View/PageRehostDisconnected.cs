/*
 * Provides the first step of a disconnected rehost, where two radio buttons let the user choose
 * between starting and completing it. Checking either button rebuilds the parent wizard's
 * remaining steps with fresh page instances, so the path ahead follows the current choice. On each
 * activation the page resets the presenter's rehost state and preselects the option that matches
 * whether rehost updates already exist. On first load the start option is checked, which runs its
 * handler and fills in the steps.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // This page provides for a user to select whether to initialize or complete a disconnected rehost
    public class PageRehostDisconnected : PageBaseStepper
    {
        /// <summary>
        /// Kept here as well as in the base class because the base field is private, and this page
        /// needs it to call SetFutureSteps.
        /// </summary>
        private StepControl stepper;

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonCompleteRehost;
        private System.Windows.Forms.RadioButton radioButtonInitiateRehost;
        private Label labelOptionDescription;

        #endregion Component Designer generated code

        public PageRehostDisconnected(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {

            InitializeComponent();
            this.stepper = this.ParentPage as StepControl;
            // The base class only traces a missing StepControl parent, but this page cannot set
            // future steps without one, so it throws.
            if (this.stepper == null)
            {
                throw new System.InvalidCastException("Parent of PageRehostStart must derive from StepControl");
            }
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRehostChoosePhase;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.RehostDisconnectedStart; }
        }

        /// <summary>
        /// Runs each time the page is shown, so coming back to it sets the connection type and
        /// resets the rehost again before the default option is picked.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnAnotherComputer);
            actionHandler.OnResetRehost();
            var bUpdatesExist = this.actionHandler.OnUpdatesExist(ContainerUpdateType.Rehost);
            if (bUpdatesExist)
            {
                // If the user has already started a rehost, make 'finish a rehost' the default going forward
                this.radioButtonCompleteRehost.Select();
            }
            else
            {
                // Make 'start a rehost' the default choice if a) no rehost has been started, or (b) have only completed one after a restart
                this.radioButtonInitiateRehost.Select();
            }
        }

        private void PageRehostStart_Load(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, so the start handler below runs and installs
            // the three start steps before the user does anything.
            this.radioButtonInitiateRehost.Checked = true;
        }

        private void radioButtonInitiateRehost_CheckedChanged(object sender, EventArgs e)
        {
            // Switching buttons raises CheckedChanged on both the newly cleared button and the
            // newly checked one, and only the checked one rebuilds the steps.
            if (this.radioButtonInitiateRehost.Checked == false)
            {
                return;
            }
            this.labelOptionDescription.Text = Strings.RehostOptionInitiate;
            // Starting takes three further steps: a transport-file-name page flagged true,
            // activation selection for another computer, and the matching end page.
            stepper.SetFutureSteps(
                new PageBaseStepper[]{
                    new PageRehostGetTransportFileName(stepper, actionHandler, true, DataTransportContext.DisconnectedRehost),
                    new PageRehostSelectActivations(stepper, actionHandler, ConnectionType.InternetOnAnotherComputer),
                    new PageRehostEndOtherInternet(stepper, actionHandler)
                });
        }

        private void radioButtonCompleteRehost_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonCompleteRehost.Checked == false)
            {
                return;
            }
            this.labelOptionDescription.Text = Strings.RehostOptionComplete;
            // Completing takes two steps: the same transport-file-name page flagged false, then
            // the phase-two results page.
            stepper.SetFutureSteps(
                new PageBaseStepper[]{
                    new PageRehostGetTransportFileName(stepper, actionHandler, false, DataTransportContext.DisconnectedRehost),
                    new PageRehostEndOtherInternetPhase2(stepper, actionHandler)
                });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRehostDisconnected));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonCompleteRehost = new System.Windows.Forms.RadioButton();
            this.radioButtonInitiateRehost = new System.Windows.Forms.RadioButton();
            this.labelOptionDescription = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonCompleteRehost, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonInitiateRehost, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelOptionDescription, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // radioButtonCompleteRehost
            //
            resources.ApplyResources(this.radioButtonCompleteRehost, "radioButtonCompleteRehost");
            this.radioButtonCompleteRehost.Name = "radioButtonCompleteRehost";
            this.radioButtonCompleteRehost.CheckedChanged += new System.EventHandler(this.radioButtonCompleteRehost_CheckedChanged);
            this.radioButtonCompleteRehost.UseVisualStyleBackColor = true;
            //
            // radioButtonInitiateRehost
            //
            resources.ApplyResources(this.radioButtonInitiateRehost, "radioButtonInitiateRehost");
            this.radioButtonInitiateRehost.Name = "radioButtonInitiateRehost";
            this.radioButtonInitiateRehost.CheckedChanged += new System.EventHandler(this.radioButtonInitiateRehost_CheckedChanged);
            this.radioButtonInitiateRehost.UseVisualStyleBackColor = true;
            //
            // labelOptionDescription
            //
            resources.ApplyResources(this.labelOptionDescription, "labelOptionDescription");
            this.labelOptionDescription.Name = "labelOptionDescription";
            //
            // PageRehostDisconnected
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRehostDisconnected";
            this.Load += new System.EventHandler(this.PageRehostStart_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
