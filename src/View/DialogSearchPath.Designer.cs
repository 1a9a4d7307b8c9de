namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class DialogSearchPath
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSearchPath));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewPaths = new CustomDataGrid();
            this.colPathSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPathPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.flowLayoutPanelUpperButtonsRight = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel1 = new System.Windows.Forms.Button();
            this.buttonSave1 = new System.Windows.Forms.Button();
            this.panelMergeInset = new System.Windows.Forms.Panel();
            this.tableLayoutPanelMergeInset = new System.Windows.Forms.TableLayoutPanel();
            this.labelMergeInset = new System.Windows.Forms.Label();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.flowLayoutPanelLowerButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel2 = new System.Windows.Forms.Button();
            this.buttonSave2 = new System.Windows.Forms.Button();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaths)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanelUpperButtonsLeft.SuspendLayout();
            this.flowLayoutPanelUpperButtonsRight.SuspendLayout();
            this.panelMergeInset.SuspendLayout();
            this.tableLayoutPanelMergeInset.SuspendLayout();
            this.flowLayoutPanelLowerButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.dataGridViewPaths, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.panelMergeInset, 0, 3);
            this.tableLayoutPanelOuter.Controls.Add(this.flowLayoutPanelLowerButtons, 0, 4);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dataGridViewPaths
            // 
            this.dataGridViewPaths.CheckboxMultiSelectEnable = false;
            this.dataGridViewPaths.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPathSelected,
            this.colPathPath});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPaths.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewPaths, "dataGridViewPaths");
            this.dataGridViewPaths.MultiSelect = false;
            this.dataGridViewPaths.Name = "dataGridViewPaths";
            this.dataGridViewPaths.RowTemplate.Height = 24;
            this.dataGridViewPaths.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPaths_CellValidated);
            this.dataGridViewPaths.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPaths_CellValueChanged);
            this.dataGridViewPaths.CurrentCellChanged += new System.EventHandler(this.dataGridViewPaths_CurrentCellChanged);
            this.dataGridViewPaths.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPaths_CurrentCellDirtyStateChanged);
            this.dataGridViewPaths.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewPaths_DataError);
            this.dataGridViewPaths.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            // 
            // colPathSelected
            // 
            this.colPathSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colPathSelected, "colPathSelected");
            this.colPathSelected.Name = "colPathSelected";
            this.colPathSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colPathPath
            // 
            this.colPathPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colPathPath, "colPathPath");
            this.colPathPath.MaxInputLength = 255;
            this.colPathPath.Name = "colPathPath";
            this.colPathPath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPathPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelUpperButtonsLeft, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelUpperButtonsRight, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanelUpperButtonsLeft
            // 
            resources.ApplyResources(this.flowLayoutPanelUpperButtonsLeft, "flowLayoutPanelUpperButtonsLeft");
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonAdd);
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonDelete);
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonUp);
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonDown);
            this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = false;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = false;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // flowLayoutPanelUpperButtonsRight
            // 
            resources.ApplyResources(this.flowLayoutPanelUpperButtonsRight, "flowLayoutPanelUpperButtonsRight");
            this.flowLayoutPanelUpperButtonsRight.Controls.Add(this.buttonCancel1);
            this.flowLayoutPanelUpperButtonsRight.Controls.Add(this.buttonSave1);
            this.flowLayoutPanelUpperButtonsRight.Name = "flowLayoutPanelUpperButtonsRight";
            // 
            // buttonCancel1
            // 
            resources.ApplyResources(this.buttonCancel1, "buttonCancel1");
            this.buttonCancel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel1.Name = "buttonCancel1";
            this.buttonCancel1.UseVisualStyleBackColor = false;
            this.buttonCancel1.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave1
            // 
            resources.ApplyResources(this.buttonSave1, "buttonSave1");
            this.buttonSave1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSave1.Name = "buttonSave1";
            this.buttonSave1.UseVisualStyleBackColor = false;
            this.buttonSave1.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panelMergeInset
            // 
            resources.ApplyResources(this.panelMergeInset, "panelMergeInset");
            this.panelMergeInset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMergeInset.Controls.Add(this.tableLayoutPanelMergeInset);
            this.panelMergeInset.Name = "panelMergeInset";
            // 
            // tableLayoutPanelMergeInset
            // 
            resources.ApplyResources(this.tableLayoutPanelMergeInset, "tableLayoutPanelMergeInset");
            this.tableLayoutPanelMergeInset.Controls.Add(this.labelMergeInset, 0, 0);
            this.tableLayoutPanelMergeInset.Controls.Add(this.buttonMerge, 0, 0);
            this.tableLayoutPanelMergeInset.Name = "tableLayoutPanelMergeInset";
            // 
            // labelMergeInset
            // 
            resources.ApplyResources(this.labelMergeInset, "labelMergeInset");
            this.labelMergeInset.Name = "labelMergeInset";
            // 
            // buttonMerge
            // 
            resources.ApplyResources(this.buttonMerge, "buttonMerge");
            this.buttonMerge.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.UseVisualStyleBackColor = false;
            this.buttonMerge.Click += new System.EventHandler(this.buttonMerge_Click);
            // 
            // flowLayoutPanelLowerButtons
            // 
            resources.ApplyResources(this.flowLayoutPanelLowerButtons, "flowLayoutPanelLowerButtons");
            this.flowLayoutPanelLowerButtons.Controls.Add(this.buttonCancel2);
            this.flowLayoutPanelLowerButtons.Controls.Add(this.buttonSave2);
            this.flowLayoutPanelLowerButtons.Name = "flowLayoutPanelLowerButtons";
            // 
            // buttonCancel2
            // 
            resources.ApplyResources(this.buttonCancel2, "buttonCancel2");
            this.buttonCancel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCancel2.Name = "buttonCancel2";
            this.buttonCancel2.UseVisualStyleBackColor = false;
            this.buttonCancel2.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave2
            // 
            resources.ApplyResources(this.buttonSave2, "buttonSave2");
            this.buttonSave2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSave2.Name = "buttonSave2";
            this.buttonSave2.UseVisualStyleBackColor = false;
            this.buttonSave2.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // DialogSearchPath
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel1;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSearchPath";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogSearchPath_FormClosing);
            this.Load += new System.EventHandler(this.DialogSearchPath_Load);
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaths)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanelUpperButtonsLeft.ResumeLayout(false);
            this.flowLayoutPanelUpperButtonsRight.ResumeLayout(false);
            this.panelMergeInset.ResumeLayout(false);
            this.panelMergeInset.PerformLayout();
            this.tableLayoutPanelMergeInset.ResumeLayout(false);
            this.flowLayoutPanelLowerButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label1;
        private CustomDataGrid dataGridViewPaths;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsRight;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonCancel1;
        private System.Windows.Forms.Button buttonSave1;
        private System.Windows.Forms.Panel panelMergeInset;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelLowerButtons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMergeInset;
        private System.Windows.Forms.Label labelMergeInset;
        private System.Windows.Forms.Button buttonMerge;
        private System.Windows.Forms.Button buttonCancel2;
        private System.Windows.Forms.Button buttonSave2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPathSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPathPath;
    }
}
