/*
 * Static informational wizard page. Its only logic fills a "{0}" placeholder in the localized
 * instructions text with the title of the tech-support step.
 */
namespace TorvaZa.SolviTo.FTAManager.View
{
    using System;
    using System.Windows.Forms;
    using Presenter;

    public class PageGatherInfo : PageBaseStepper
    {
        public PageGatherInfo(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            // This call must come first, because ApplyResources inside it loads the instruction
            // text that is read below.
            InitializeComponent();

            string contentString = labelInstructions.Text;

            // A resource text without the placeholder is left as it is. For example, "Contact {0}"
            // becomes "Contact " followed by the tech-support step title.
            if (contentString.Contains("{0}"))
            {
                labelInstructions.Text = string.Format(contentString, Strings.NavTitleGetNewActStepTechSupport);
            }
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetNewActStepGatherInfo; }
        }

        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationStepGatherInfo; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGatherInfo));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelImportant = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelInstructions = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.labelImportant, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // labelImportant
            // 
            resources.ApplyResources(this.labelImportant, "labelImportant");
            this.labelImportant.Name = "labelImportant";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelInstructions, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelInstructions
            // 
            resources.ApplyResources(this.labelInstructions, "labelInstructions");
            this.labelInstructions.Name = "labelInstructions";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TorvaZa.SolviTo.FTAManager.Properties.Resources.activationcert;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // PageGatherInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PageGatherInfo";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelImportant;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelInstructions;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
