namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class StepControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonAux = new System.Windows.Forms.Button();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.flowLayoutPanelStepButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.imageListActive = new System.Windows.Forms.ImageList(this.components);
            this.imageListInactive = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelContent, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelStepButtons, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelContent
            // 
            resources.ApplyResources(this.panelContent, "panelContent");
            this.panelContent.Name = "panelContent";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.buttonAux, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // buttonAux
            // 
            resources.ApplyResources(this.buttonAux, "buttonAux");
            this.buttonAux.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonAux.Name = "buttonAux";
            this.buttonAux.UseVisualStyleBackColor = false;
            this.buttonAux.Click += new System.EventHandler(this.OnAuxClick);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.buttonNext);
            this.flowLayoutPanel.Controls.Add(this.buttonPrevious);
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.OnNextClick);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.UseVisualStyleBackColor = false;
            this.buttonPrevious.Click += new System.EventHandler(this.OnPreviousClick);
            // 
            // flowLayoutPanelStepButtons
            // 
            resources.ApplyResources(this.flowLayoutPanelStepButtons, "flowLayoutPanelStepButtons");
            this.flowLayoutPanelStepButtons.MinimumSize = new System.Drawing.Size(0, 37);
            this.flowLayoutPanelStepButtons.Name = "flowLayoutPanelStepButtons";
            // 
            // imageListActive
            // 
            this.imageListActive.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListActive.ImageStream")));
            this.imageListActive.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListActive.Images.SetKeyName(0, "active1.png");
            this.imageListActive.Images.SetKeyName(1, "active2.png");
            this.imageListActive.Images.SetKeyName(2, "active3.png");
            this.imageListActive.Images.SetKeyName(3, "active4.png");
            this.imageListActive.Images.SetKeyName(4, "active5.png");
            this.imageListActive.Images.SetKeyName(5, "active6.png");
            this.imageListActive.Images.SetKeyName(6, "active7.png");
            this.imageListActive.Images.SetKeyName(7, "active8.png");
            // 
            // imageListInactive
            // 
            this.imageListInactive.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListInactive.ImageStream")));
            this.imageListInactive.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListInactive.Images.SetKeyName(0, "inactive1.png");
            this.imageListInactive.Images.SetKeyName(1, "inactive2.png");
            this.imageListInactive.Images.SetKeyName(2, "inactive3.png");
            this.imageListInactive.Images.SetKeyName(3, "inactive4.png");
            this.imageListInactive.Images.SetKeyName(4, "inactive5.png");
            this.imageListInactive.Images.SetKeyName(5, "inactive6.png");
            this.imageListInactive.Images.SetKeyName(6, "inactive7.png");
            this.imageListInactive.Images.SetKeyName(7, "inactive8.png");
            // 
            // StepControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "StepControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button buttonAux;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.ImageList imageListActive;
        private System.Windows.Forms.ImageList imageListInactive;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelStepButtons;
    }
}
