namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageBorrowByFileSelect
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageBorrowByFileSelect));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonFindActivations = new System.Windows.Forms.Button();
            this.gridSelect = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActivation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInUse = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExpires = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestination = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonFindActivations, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridSelect, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonFindActivations
            // 
            resources.ApplyResources(this.buttonFindActivations, "buttonFindActivations");
            this.buttonFindActivations.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonFindActivations.Name = "buttonFindActivations";
            this.buttonFindActivations.UseVisualStyleBackColor = false;
            this.buttonFindActivations.Click += new System.EventHandler(this.buttonFindActivations_Click);
            // 
            // gridSelect
            // 
            this.gridSelect.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect,
            this.colProduct,
            this.colActivation,
            this.colVersion,
            this.colTotal,
            this.colSource,
            this.colInUse,
            this.colExpires,
            this.colDestination,
            this.colBlank});
            this.tableLayoutPanel1.SetColumnSpan(this.gridSelect, 2);
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridSelect.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.gridSelect, "gridSelect");
            this.gridSelect.Name = "gridSelect";
            this.gridSelect.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridSelect_CellValueChanged);
            this.gridSelect.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridSelect_CurrentCellDirtyStateChanged);
            this.gridSelect.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridSelect_EditingControlShowing);
            this.gridSelect.SelectionChanged += new System.EventHandler(this.gridSelect_SelectionChanged);
            // 
            // colSelect
            // 
            this.colSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSelect.Frozen = true;
            resources.ApplyResources(this.colSelect, "colSelect");
            this.colSelect.Name = "colSelect";
            // 
            // colProduct
            // 
            this.colProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProduct, "colProduct");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            // 
            // colActivation
            // 
            this.colActivation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colActivation, "colActivation");
            this.colActivation.Name = "colActivation";
            this.colActivation.ReadOnly = true;
            // 
            // colVersion
            // 
            this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colVersion, "colVersion");
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            // 
            // colTotal
            // 
            this.colTotal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colTotal, "colTotal");
            this.colTotal.Name = "colTotal";
            this.colTotal.ReadOnly = true;
            // 
            // colSource
            // 
            this.colSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSource, "colSource");
            this.colSource.Name = "colSource";
            this.colSource.ReadOnly = true;
            // 
            // colInUse
            // 
            this.colInUse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colInUse, "colInUse");
            this.colInUse.Name = "colInUse";
            this.colInUse.ReadOnly = true;
            // 
            // colExpires
            // 
            this.colExpires.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colExpires, "colExpires");
            this.colExpires.Name = "colExpires";
            this.colExpires.ReadOnly = true;
            // 
            // colDestination
            // 
            resources.ApplyResources(this.colDestination, "colDestination");
            this.colDestination.Name = "colDestination";
            this.colDestination.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDestination.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";
            // 
            // PageBorrowByFileSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageBorrowByFileSelect";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonFindActivations;
        private CustomDataGrid gridSelect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActivation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTotal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInUse;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExpires;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDestination;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
    }
}
