namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageGetDownloadedFilesLocation
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        System.Windows.Forms.Button buttonBrowse;
        System.Windows.Forms.Label labelPrompt;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxFileLocation;

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGetDownloadedFilesLocation));
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFileLocation = new System.Windows.Forms.TextBox();
            this.tableLayoutPanelOuter.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = false;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);

            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.tableLayoutPanelOuter.SetColumnSpan(this.labelPrompt, 3);
            this.labelPrompt.Name = "labelPrompt";

            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.buttonBrowse, 2, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.textBoxFileLocation, 1, 1);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            resources.ApplyResources(this.textBoxFileLocation, "textBoxFileLocation");
            this.textBoxFileLocation.Name = "textBoxFileLocation";
            this.textBoxFileLocation.TextChanged += new System.EventHandler(this.textBoxFileLocation_TextChanged);
            this.textBoxFileLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileLocation_KeyPress);
           
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageGetDownloadedFilesLocation";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
