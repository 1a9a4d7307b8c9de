namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageConfigCMServer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageConfigCMServer));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonCMWebAdmin = new System.Windows.Forms.Button();
            this.lblRunNetworkServer = new System.Windows.Forms.Label();
            this.buttonCMApply = new System.Windows.Forms.Button();
            this.lblCMApply = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.chkboxRunNetworkServer = new System.Windows.Forms.CheckBox();
            this.chkboxFavorCM = new System.Windows.Forms.CheckBox();
            this.lblCheckCodeMeterFirst = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.buttonCMWebAdmin, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblRunNetworkServer, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonCMApply, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblCMApply, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.chkboxRunNetworkServer, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkboxFavorCM, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCheckCodeMeterFirst, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.tableLayoutPanel1.SetColumnSpan(this.label3, 2);
            this.label3.Name = "label3";
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // buttonCMWebAdmin
            //
            resources.ApplyResources(this.buttonCMWebAdmin, "buttonCMWebAdmin");
            this.buttonCMWebAdmin.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCMWebAdmin.Name = "buttonCMWebAdmin";
            this.buttonCMWebAdmin.UseVisualStyleBackColor = false;
            this.buttonCMWebAdmin.Click += new System.EventHandler(this.buttonCMWebAdmin_Click);
            //
            // lblRunNetworkServer
            //
            resources.ApplyResources(this.lblRunNetworkServer, "lblRunNetworkServer");
            this.lblRunNetworkServer.Name = "lblRunNetworkServer";
            //
            // buttonCMApply
            //
            resources.ApplyResources(this.buttonCMApply, "buttonCMApply");
            this.buttonCMApply.Name = "buttonCMApply";
            this.buttonCMApply.UseVisualStyleBackColor = true;
            this.buttonCMApply.Click += new System.EventHandler(this.buttonCMApply_Click);
            //
            // lblCMApply
            //
            resources.ApplyResources(this.lblCMApply, "lblCMApply");
            this.lblCMApply.Name = "lblCMApply";
            //
            // label7
            //
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            //
            // chkboxRunNetworkServer
            //
            resources.ApplyResources(this.chkboxRunNetworkServer, "chkboxRunNetworkServer");
            this.chkboxRunNetworkServer.Checked = true;
            this.chkboxRunNetworkServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkboxRunNetworkServer.Name = "chkboxRunNetworkServer";
            this.chkboxRunNetworkServer.UseVisualStyleBackColor = true;
            this.chkboxRunNetworkServer.CheckedChanged += new System.EventHandler(this.CmSeverSel_CheckedChanged);
            //
            // chkboxFavorCM
            //
            resources.ApplyResources(this.chkboxFavorCM, "chkboxFavorCM");
            this.chkboxFavorCM.Name = "chkboxFavorCM";
            this.chkboxFavorCM.UseVisualStyleBackColor = true;
            this.chkboxFavorCM.CheckedChanged += new System.EventHandler(this.FavorCM_CheckedChanged);
            //
            // lblCheckCodeMeterFirst
            //
            resources.ApplyResources(this.lblCheckCodeMeterFirst, "lblCheckCodeMeterFirst");
            this.lblCheckCodeMeterFirst.Name = "lblCheckCodeMeterFirst";
            //
            // timer
            //
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            //
            // PageConfigCMServer
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageConfigCMServer";
            this.VisibleChanged += new System.EventHandler(this.PageConfigCMServer_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.CheckBox chkboxRunNetworkServer;
        private System.Windows.Forms.Button buttonCMWebAdmin;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblRunNetworkServer;
        private System.Windows.Forms.Button buttonCMApply;
        private System.Windows.Forms.Label lblCMApply;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkboxFavorCM;
        private System.Windows.Forms.Label lblCheckCodeMeterFirst;
    }
}
