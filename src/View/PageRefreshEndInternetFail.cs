/*
 * Final page shown when a refresh over the internet fails. It keeps the error text given at
 * construction and, on activation, shows it in a read-only box with a prompt naming the previous
 * and next pages.
 */
using System.Windows.Forms;

using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageRefreshEndInternetFail : PageBaseStepper
    {
        #region Constructor

        public PageRefreshEndInternetFail(PageBase parentPage, IUserActionHandler actionHandler, string errorMessage) : base(parentPage, actionHandler)
        {
            InitializeComponent();
            this.errorMessage = errorMessage;
        }

        #endregion

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleRehostEndInternetFail; }
        }

        public override Presenter.PageID GetPageID
        {
            get { return PageID.RefreshEndFail; }
        }

        public override void PageDidBecomeActive()
        {
            // Records InternetOnThisComputer as the rehost connection type with the action handler
            // before the page content is filled in.
            actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnThisComputer);
            textBoxErrorMessage.Text = this.errorMessage;
            // RehostFailurePrompt takes the previous page's title as argument 0 and the next
            // page's title as argument 1.
            this.labelNextSteps.Text = string.Format(Strings.RehostFailurePrompt, this.PrevPageNavigationTitle, this.NextPageNavigationTitle);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set once in the constructor and read only when the page becomes active.
        /// </summary>
        private string errorMessage;
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageRehostEndInternetFail));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxErrorMessage = new TorvaZa.SolviTo.FTAManager.View.GrowableTextBox();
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

        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        private GrowableTextBox textBoxErrorMessage;
        private Label labelNextSteps;
        #endregion
    }
}
