/*
 * Wizard page where the user picks one of two phases, and the choice decides which pages the
 * parent stepper shows next. The parent page must be a StepControl, because both radio-button
 * handlers hand their follow-up pages to it. When the page becomes active it selects "Initiate"
 * and asks the action handler to search for incoming license files. The result comes back through
 * the "FoundIncomingLicenseFiles" notification, which switches the selection to "Complete" when a
 * folder was reported. The page subscribes to that notification in the constructor and
 * unsubscribes in Dispose.
 */
namespace TorvaZa.SolviTo.FTAManager.View
{
    using System;
    using System.Windows.Forms;
    using Presenter;

    public class PageChooseInternetNearPhase : PageBaseStepper
    {
        public PageChooseInternetNearPhase(PageBase parentPage, IUserActionHandler actionHandler, bool isFirst)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();

            // The cast is checked here so a wrong parent fails at construction instead of with a
            // null reference later in a CheckedChanged handler.
            stepper = ParentPage as StepControl;

            if (stepper == null)
            {
                throw new InvalidCastException("Parent of PageChooseInternetNearPhase must derive from StepControl");
            }

            // The callback may run on a non-UI thread, so the handler marshals itself onto the UI
            // thread.
            NotificationCenter.AddObserver(OnFoundIncomingLicenseFiles, "FoundIncomingLicenseFiles");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing stops the notification center from calling back into a disposed
                // control.
                NotificationCenter.RemoveObserver(this);
            }

            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleChooseInternetNearPhase; }
        }

        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationChooseInternetNearPhase; }
        }

        public override void PageDidBecomeActive()
        {
            base.PageDidBecomeActive();

            // Default to "Initiate"
            radioButtonPhaseInitiate.Checked = true;

            // The search result arrives later through OnFoundIncomingLicenseFiles and may replace
            // the "Initiate" default set just above.
            actionHandler.StartIncomingLicenseFileSearch();
        }

        private void radioButtonPhaseInitiate_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires on the button being cleared as well as the one being set, so
            // only the newly checked button rewrites the future steps.
            if (radioButtonPhaseInitiate.Checked == false)
            {
                return;
            }

            labelOptionDescription.Text = Strings.InternetNearPhaseStart;

            // Choosing "Initiate" queues three pages in this order: get data file, get bindings,
            // then create data file. Both data-file pages use the DisconnectedGet context.
            stepper.SetFutureSteps(new PageGetDataFile(stepper, actionHandler, DataTransportContext.DisconnectedGet),
                                   new PageGetBindings(stepper, actionHandler, false),
                                   new PageCreateDataFile(stepper, actionHandler, DataTransportContext.DisconnectedGet));
        }

        private void radioButtonPhaseComplete_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonPhaseComplete.Checked == false)
            {
                return;
            }

            labelOptionDescription.Text = Strings.InternetNearPhaseComplete;

            stepper.SetFutureSteps(new PageGetDownloadedFilesLocation(stepper, actionHandler),
                                   new PageCopyFilesConfirmation(stepper, actionHandler));
        }

        private void OnFoundIncomingLicenseFiles(object sender, NotificationEventArgs args)
        {
            // BeginInvoke posts the call to the UI thread without waiting for it, because radio
            // buttons must only be touched on that thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, NotificationEventArgs>(OnFoundIncomingLicenseFiles),
                            new[] {sender, args});
            }
            else
            {
                // A missing "Folder" entry, a non-string value or an empty string all fall back to
                // "Initiate".
                if (string.IsNullOrEmpty(args["Folder"] as string))
                {
                    // Default to "Initiate"
                    radioButtonPhaseInitiate.Checked = true;
                }
                else
                {
                    // Default to "Complete"
                    radioButtonPhaseComplete.Checked = true;
                }
            }
        }

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PageChooseInternetNearPhase));
            label1 = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            radioButtonPhaseInitiate = new System.Windows.Forms.RadioButton();
            radioButtonPhaseComplete = new System.Windows.Forms.RadioButton();
            labelOptionDescription = new System.Windows.Forms.Label();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(radioButtonPhaseInitiate, 0, 1);
            tableLayoutPanel1.Controls.Add(radioButtonPhaseComplete, 0, 2);
            tableLayoutPanel1.Controls.Add(labelOptionDescription, 0, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // radioButtonPhaseInitiate
            // 
            resources.ApplyResources(radioButtonPhaseInitiate, "radioButtonPhaseInitiate");
            radioButtonPhaseInitiate.Name = "radioButtonPhaseInitiate";
            radioButtonPhaseInitiate.UseVisualStyleBackColor = true;
            radioButtonPhaseInitiate.CheckedChanged += new System.EventHandler(radioButtonPhaseInitiate_CheckedChanged);
            // 
            // radioButtonPhaseComplete
            // 
            resources.ApplyResources(radioButtonPhaseComplete, "radioButtonPhaseComplete");
            radioButtonPhaseComplete.Name = "radioButtonPhaseComplete";
            radioButtonPhaseComplete.UseVisualStyleBackColor = true;
            radioButtonPhaseComplete.CheckedChanged += new System.EventHandler(radioButtonPhaseComplete_CheckedChanged);
            // 
            // labelOptionDescription
            // 
            resources.ApplyResources(labelOptionDescription, "labelOptionDescription");
            labelOptionDescription.Name = "labelOptionDescription";
            // 
            // PageChooseInternetNearPhase
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "PageChooseInternetNearPhase";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// This is the parent page cast once in the constructor, and it is never null afterwards.
        /// </summary>
        private StepControl stepper;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private RadioButton radioButtonPhaseInitiate;
        private RadioButton radioButtonPhaseComplete;
        private Label labelOptionDescription;
    }
}
