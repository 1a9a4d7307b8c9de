namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageGetBindings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label1;
        private CustomDataGrid dataGridBindings;
        private System.Windows.Forms.Button buttonShowCollection;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBinding;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGetBindings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridBindings = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonShowCollection = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.dataGridBindings, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.buttonShowCollection, 1, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";

            resources.ApplyResources(this.label1, "label1");
            this.tableLayoutPanelOuter.SetColumnSpan(this.label1, 2);
            this.label1.Name = "label1";

            this.dataGridBindings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelected,
            this.colName,
            this.colBinding,
            this.colDescription,
            this.colBlank});
            this.tableLayoutPanelOuter.SetColumnSpan(this.dataGridBindings, 2);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridBindings.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridBindings, "dataGridBindings");
            this.dataGridBindings.Name = "dataGridBindings";
            this.dataGridBindings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridBindings_CellValueChanged);
            this.dataGridBindings.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridBindings_CurrentCellDirtyStateChanged);
            this.dataGridBindings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridBindings_EditingControlShowing);

            this.colSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSelected, "colSelected");
            this.colSelected.Name = "colSelected";

            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";

            this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;

            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;

            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
                        
            resources.ApplyResources(this.buttonShowCollection, "buttonShowCollection");
            this.buttonShowCollection.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonShowCollection.Name = "buttonShowCollection";
            this.buttonShowCollection.UseVisualStyleBackColor = false;
            this.buttonShowCollection.Click += new System.EventHandler(this.buttonShowCollection_Click);

            resources.ApplyResources(this.label2, "label2");
            this.tableLayoutPanelOuter.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";

            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageGetBindings";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
