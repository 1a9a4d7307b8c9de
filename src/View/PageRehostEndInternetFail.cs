/*
 * Shows a failed rehost as a wizard step. The error text is supplied and stored when the page is
 * built. It is copied into a read-only text box only when the page becomes active, together with a
 * prompt naming the previous and next wizard steps.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageRehostEndInternetFail : PageBaseStepper
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private GrowableTextBox textBoxErrorMessage;
        private System.Windows.Forms.Label labelNextSteps;

        #endregion Component Designer generated code

        /// <summary>
        /// Null or empty text leaves the box blank on activation.
        /// </summary>
        private string errorMessage;

        public PageRehostEndInternetFail(PageBase parentPage, IUserActionHandler actionHandler, string errorMessage)
            : base(parentPage, actionHandler)
        {

            InitializeComponent();
            this.errorMessage = errorMessage;
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRehostEndInternetFail;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.RehostEndInternetFail; }
        }

        /// <summary>
        /// Fills the controls on every activation and sets the connection type back to this
        /// computer. The base class returns empty titles when the page has no StepControl parent,
        /// and in that case the prompt is formatted with two empty strings.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            this.actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnThisComputer);
            this.textBoxErrorMessage.Text = errorMessage;
            this.labelNextSteps.Text = string.Format(Strings.RehostFailurePrompt, PrevPageNavigationTitle, NextPageNavigationTitle);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRehostEndInternetFail));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxErrorMessage = new GrowableTextBox();
            this.labelNextSteps = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.textBoxErrorMessage);
            this.flowLayoutPanel1.Controls.Add(this.labelNextSteps);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // textBoxErrorMessage
            //
            resources.ApplyResources(this.textBoxErrorMessage, "textBoxErrorMessage");
            this.textBoxErrorMessage.BackColor = System.Drawing.Color.White;
            this.textBoxErrorMessage.Name = "textBoxErrorMessage";
            this.textBoxErrorMessage.ReadOnly = true;
            this.textBoxErrorMessage.TabStop = false;
            //
            // labelNextSteps
            //
            resources.ApplyResources(this.labelNextSteps, "labelNextSteps");
            this.labelNextSteps.Name = "labelNextSteps";
            //
            // PageRehostEndInternetFail
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRehostEndInternetFail";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
