/*
 * Lets the user choose which half of a disconnected refresh to run and queues the matching pages
 * on the parent stepper. Each radio button's CheckedChanged handler replaces the stepper's future
 * steps: a data-file pair for starting, or a transport-file reader plus success page for
 * finishing. The Load event sets the start option. Activation picks the finish option when
 * ReturnPending updates exist. A FoundIncomingLicenseFiles notification picks according to whether
 * it names a folder. The observer is registered in the constructor and removed on dispose.
 */
using System;
using System.Timers;
using System.Drawing;
using System.Security;

using System.Windows.Forms;
using System.ComponentModel;

using TorvaZa.SolviTo.FTAManager.Presenter;

using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageRefreshDisconnected : PageBaseStepper
    {
        /// <summary>
        /// Parent page cast to StepControl, set once in the constructor and used by both radio
        /// handlers to rewrite the steps that follow.
        /// </summary>
        StepControl stepper;

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters the observer added in the constructor so later notifications do not
                // reach a disposed control.
                NotificationCenter.RemoveObserver(this);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Constructor

        public PageRefreshDisconnected(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
        {
            InitializeComponent();
            this.stepper = this.ParentPage as StepControl;
            // The radio handlers need SetFutureSteps, so a parent that is not a StepControl fails
            // at construction rather than on the first click.
            if (this.stepper == null)
            {
                throw new InvalidCastException("Parent of PageRefreshDisconnected must derive from StepControl");
            }

            NotificationCenter.AddObserver(OnFoundIncomingLicenseFiles, "FoundIncomingLicenseFiles");
        }

        #endregion

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleChooseInternetNearPhase; }
        }

        public override Presenter.PageID GetPageID
        {
            get { return PageID.RefreshDisconnected; }
        }

        public override void PageDidBecomeActive()
        {
            base.PageDidBecomeActive();

            if (actionHandler.OnUpdatesExist(ContainerUpdateType.ReturnPending))
            {
                this.radioButtonPhaseComplete.Select();
            }
            else
            {
                this.radioButtonPhaseInitiate.Select();
            }
        }

        private void PageRefreshStart_Load(object sender, EventArgs e)
        {
            this.radioButtonPhaseInitiate.Checked = true;
        }

        private void radioButtonPhaseInitiate_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when this button is unchecked; returning early keeps the
            // steps set by whichever button became checked.
            if (!this.radioButtonPhaseInitiate.Checked)
            {
                return;
            }
            this.labelOptionDescription.Text = Strings.RefreshDisconnected;
            this.stepper.SetFutureSteps(
                new PageGetDataFile(this.stepper, this.actionHandler, DataTransportContext.DisconnectedRefresh),
                new PageCreateDataFile(this.stepper, this.actionHandler, DataTransportContext.DisconnectedRefresh)
                );
        }

        private void radioButtonPhaseComplete_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.radioButtonPhaseComplete.Checked)
            {
                return;
            }
            this.labelOptionDescription.Text = Strings.RefreshInternetNearPhaseComplete;
            this.stepper.SetFutureSteps(
                new PageRefreshGetTransportFileName(this.stepper, this.actionHandler, false),
                new PageRefreshEndSuccess(this.stepper, this.actionHandler, DataTransportContext.DisconnectedRefresh)
                );
        }

        private void OnFoundIncomingLicenseFiles(object sender, NotificationEventArgs args)
        {
            // Notifications may arrive off the UI thread, so the call is re-posted to the
            // control's thread before the radio buttons are touched.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<object, NotificationEventArgs>(OnFoundIncomingLicenseFiles), sender, args);
                return;
            }
            // Checking one button clears the other, since both sit in the same panel, and the
            // change runs the matching CheckedChanged handler.
            if (!string.IsNullOrEmpty(args["Folder"] as string))
            {
                this.radioButtonPhaseComplete.Checked = true;
            }
            else
            {
                this.radioButtonPhaseInitiate.Checked = true;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageRefreshDisconnected));
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonPhaseInitiate = new System.Windows.Forms.RadioButton();
            this.radioButtonPhaseComplete = new System.Windows.Forms.RadioButton();
            this.labelOptionDescription = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonPhaseInitiate, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonPhaseComplete, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelOptionDescription, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // radioButtonPhaseInitiate
            //
            resources.ApplyResources(this.radioButtonPhaseInitiate, "radioButtonPhaseInitiate");
            this.radioButtonPhaseInitiate.Name = "radioButtonPhaseInitiate";
            this.radioButtonPhaseInitiate.UseVisualStyleBackColor = true;
            this.radioButtonPhaseInitiate.CheckedChanged += new System.EventHandler(this.radioButtonPhaseInitiate_CheckedChanged);
            //
            // radioButtonPhaseComplete
            //
            resources.ApplyResources(this.radioButtonPhaseComplete, "radioButtonPhaseComplete");
            this.radioButtonPhaseComplete.Name = "radioButtonPhaseComplete";
            this.radioButtonPhaseComplete.UseVisualStyleBackColor = true;
            this.radioButtonPhaseComplete.CheckedChanged += new System.EventHandler(this.radioButtonPhaseComplete_CheckedChanged);
            //
            // labelOptionDescription
            //
            resources.ApplyResources(this.labelOptionDescription, "labelOptionDescription");
            this.labelOptionDescription.Name = "labelOptionDescription";
            //
            // PageRefreshDisconnected
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRefreshDisconnected";
            this.Load += new System.EventHandler(this.PageRefreshStart_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private RadioButton radioButtonPhaseInitiate;
        private RadioButton radioButtonPhaseComplete;
        private Label labelOptionDescription;
        #endregion
    }
}
