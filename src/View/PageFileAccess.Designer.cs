namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageFileAccess
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageFileAccess));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonBrowseActivationFolder = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonEditOptionsFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonViewDiagnostics = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonBrowseActivationFolder, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonEditOptionsFile, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonViewDiagnostics, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // buttonBrowseActivationFolder
            //
            resources.ApplyResources(this.buttonBrowseActivationFolder, "buttonBrowseActivationFolder");
            this.buttonBrowseActivationFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonBrowseActivationFolder.Name = "buttonBrowseActivationFolder";
            this.buttonBrowseActivationFolder.UseVisualStyleBackColor = false;
            this.buttonBrowseActivationFolder.Click += new System.EventHandler(this.buttonBrowseActivationFolder_Click);
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
            this.label1.Name = "label1";
            //
            // buttonEditOptionsFile
            //
            resources.ApplyResources(this.buttonEditOptionsFile, "buttonEditOptionsFile");
            this.buttonEditOptionsFile.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonEditOptionsFile.Name = "buttonEditOptionsFile";
            this.buttonEditOptionsFile.UseVisualStyleBackColor = false;
            this.buttonEditOptionsFile.Click += new System.EventHandler(this.buttonEditOptionsFile_Click);
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // buttonViewDiagnostics
            //
            resources.ApplyResources(this.buttonViewDiagnostics, "buttonViewDiagnostics");
            this.buttonViewDiagnostics.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonViewDiagnostics.Name = "buttonViewDiagnostics";
            this.buttonViewDiagnostics.UseVisualStyleBackColor = false;
            this.buttonViewDiagnostics.Click += new System.EventHandler(this.buttonViewDiagnostics_Click);
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // PageFileAccess
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageFileAccess";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonBrowseActivationFolder;
        private System.Windows.Forms.Button buttonEditOptionsFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonViewDiagnostics;
        private System.Windows.Forms.Label label5;
    }
}
