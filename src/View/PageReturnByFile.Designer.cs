namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageReturnByFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnByFile));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radioGetUpdate = new System.Windows.Forms.RadioButton();
            this.radioGetContext = new System.Windows.Forms.RadioButton();
            this.radioImportReceipt = new System.Windows.Forms.RadioButton();
            this.radioImportUpdate = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.copyToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.radioGetUpdate, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.radioGetContext, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radioImportReceipt, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.radioImportUpdate, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // radioGetUpdate
            //
            resources.ApplyResources(this.radioGetUpdate, "radioGetUpdate");
            this.radioGetUpdate.Name = "radioGetUpdate";
            this.radioGetUpdate.TabStop = true;
            this.radioGetUpdate.UseVisualStyleBackColor = true;
            this.radioGetUpdate.CheckedChanged += new System.EventHandler(this.OnGetUpdateCheckChanged);
            //
            // radioGetContext
            //
            resources.ApplyResources(this.radioGetContext, "radioGetContext");
            this.radioGetContext.Name = "radioGetContext";
            this.radioGetContext.TabStop = true;
            this.radioGetContext.UseVisualStyleBackColor = true;
            this.radioGetContext.CheckedChanged += new System.EventHandler(this.OnGetContextCheckChanged);
            //
            // radioImportReceipt
            //
            resources.ApplyResources(this.radioImportReceipt, "radioImportReceipt");
            this.radioImportReceipt.Name = "radioImportReceipt";
            this.radioImportReceipt.TabStop = true;
            this.radioImportReceipt.UseVisualStyleBackColor = true;
            this.radioImportReceipt.CheckedChanged += new System.EventHandler(this.OnImportReceiptCheckChanged);
            //
            // radioImportUpdate
            //
            resources.ApplyResources(this.radioImportUpdate, "radioImportUpdate");
            this.radioImportUpdate.Name = "radioImportUpdate";
            this.radioImportUpdate.TabStop = true;
            this.radioImportUpdate.UseVisualStyleBackColor = true;
            this.radioImportUpdate.CheckedChanged += new System.EventHandler(this.OnImportUpdateCheckChanged);
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // copyToolTip
            //
            this.copyToolTip.AutoPopDelay = 1000;
            this.copyToolTip.InitialDelay = 0;
            this.copyToolTip.IsBalloon = true;
            this.copyToolTip.ReshowDelay = 100;
            //
            // imageList
            //
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "copy.ico");
            //
            // PageReturnByFile
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageReturnByFile";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip copyToolTip;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.RadioButton radioGetUpdate;
        private System.Windows.Forms.RadioButton radioGetContext;
        private System.Windows.Forms.RadioButton radioImportReceipt;
        private System.Windows.Forms.RadioButton radioImportUpdate;
    }
}
