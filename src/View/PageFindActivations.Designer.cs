namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageFindActivations
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageFindActivations));
            System.Windows.Forms.DataGridViewCellStyle pathsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle activationsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainerEx();
            this.tableLayoutPanelUpper = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewPaths = new CustomDataGrid();
            this.colPathPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanelTop = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.linkPathUpdate = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanelLower = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelLowerButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridViewActivations = new CustomDataGrid();
            this.colActProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActExpires = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActActivation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActInUse = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActBorrowed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProductVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanelUpper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaths)).BeginInit();
            this.tableLayoutPanelTop.SuspendLayout();
            this.tableLayoutPanelLower.SuspendLayout();
            this.flowLayoutPanelLowerButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActivations)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanelUpper);
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanelLower);
            // 
            // tableLayoutPanelUpper
            // 
            resources.ApplyResources(this.tableLayoutPanelUpper, "tableLayoutPanelUpper");
            this.tableLayoutPanelUpper.Controls.Add(this.dataGridViewPaths, 0, 1);
            this.tableLayoutPanelUpper.Controls.Add(this.tableLayoutPanelTop, 0, 0);
            this.tableLayoutPanelUpper.Name = "tableLayoutPanelUpper";
            // 
            // dataGridViewPaths
            // 
            this.dataGridViewPaths.CheckboxMultiSelectEnable = false;
            this.dataGridViewPaths.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPathPath});
            pathsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            pathsCellStyle.BackColor = System.Drawing.SystemColors.Window;
            pathsCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            pathsCellStyle.ForeColor = System.Drawing.Color.Black;
            pathsCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            pathsCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            pathsCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPaths.DefaultCellStyle = pathsCellStyle;
            resources.ApplyResources(this.dataGridViewPaths, "dataGridViewPaths");
            this.dataGridViewPaths.MultiSelect = false;
            this.dataGridViewPaths.Name = "dataGridViewPaths";
            this.dataGridViewPaths.ReadOnly = true;
            this.dataGridViewPaths.RowTemplate.Height = 24;
            this.dataGridViewPaths.SelectionChanged += new System.EventHandler(this.dataGridViewPaths_SelectionChanged);
            // 
            // colPathPath
            // 
            this.colPathPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colPathPath, "colPathPath");
            this.colPathPath.MaxInputLength = 255;
            this.colPathPath.Name = "colPathPath";
            this.colPathPath.ReadOnly = true;
            this.colPathPath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPathPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tableLayoutPanelTop
            // 
            resources.ApplyResources(this.tableLayoutPanelTop, "tableLayoutPanelTop");
            this.tableLayoutPanelTop.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelTop.Controls.Add(this.linkPathUpdate, 1, 0);
            this.tableLayoutPanelTop.Name = "tableLayoutPanelTop";
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // linkPathUpdate
            // 
            resources.ApplyResources(this.linkPathUpdate, "linkPathUpdate");
            this.linkPathUpdate.AutoEllipsis = true;
            this.linkPathUpdate.Name = "linkPathUpdate";
            this.linkPathUpdate.TabStop = true;
            this.linkPathUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPathUpdate_LinkClicked);
            // 
            // tableLayoutPanelLower
            // 
            resources.ApplyResources(this.tableLayoutPanelLower, "tableLayoutPanelLower");
            this.tableLayoutPanelLower.Controls.Add(this.flowLayoutPanelLowerButtons, 0, 2);
            this.tableLayoutPanelLower.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanelLower.Controls.Add(this.dataGridViewActivations, 0, 1);
            this.tableLayoutPanelLower.Name = "tableLayoutPanelLower";
            // 
            // flowLayoutPanelLowerButtons
            // 
            resources.ApplyResources(this.flowLayoutPanelLowerButtons, "flowLayoutPanelLowerButtons");
            this.flowLayoutPanelLowerButtons.Controls.Add(this.buttonRefresh);
            this.flowLayoutPanelLowerButtons.Controls.Add(this.progressBar);
            this.flowLayoutPanelLowerButtons.Name = "flowLayoutPanelLowerButtons";
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = false;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridViewActivations
            // 
            resources.ApplyResources(this.dataGridViewActivations, "dataGridViewActivations");
            this.dataGridViewActivations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colActProduct,
            this.colActSerialNumber,
            this.colActExpires,
            this.colActActivation,
            this.colActVersion,
            this.colActLocation,
            this.colActTotal,
            this.colActInUse,
            this.colActBorrowed,
            this.colProductVersion,
            this.colBlank});
            activationsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            activationsCellStyle.BackColor = System.Drawing.SystemColors.Window;
            activationsCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            activationsCellStyle.ForeColor = System.Drawing.Color.Black;
            activationsCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            activationsCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            activationsCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewActivations.DefaultCellStyle = activationsCellStyle;
            this.dataGridViewActivations.MultiSelect = false;
            this.dataGridViewActivations.Name = "dataGridViewActivations";
            this.dataGridViewActivations.ReadOnly = true;
            this.dataGridViewActivations.StandardTab = true;
            this.dataGridViewActivations.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewActivations_CellContentClick);
            this.dataGridViewActivations.SelectionChanged += new System.EventHandler(this.dataGridViewActivations_SelectionChanged);
            this.dataGridViewActivations.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.OnSortCompare);
            // 
            // colActProduct
            // 
            this.colActProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActProduct.FillWeight = 10F;
            resources.ApplyResources(this.colActProduct, "colActProduct");
            this.colActProduct.Name = "colActProduct";
            this.colActProduct.ReadOnly = true;
            // 
            // colActSerialNumber
            // 
            this.colActSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActSerialNumber.FillWeight = 7F;
            resources.ApplyResources(this.colActSerialNumber, "colActSerialNumber");
            this.colActSerialNumber.Name = "colActSerialNumber";
            this.colActSerialNumber.ReadOnly = true;
            // 
            // colActExpires
            // 
            this.colActExpires.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActExpires.FillWeight = 5F;
            resources.ApplyResources(this.colActExpires, "colActExpires");
            this.colActExpires.Name = "colActExpires";
            this.colActExpires.ReadOnly = true;
            // 
            // colActActivation
            // 
            this.colActActivation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActActivation.FillWeight = 7F;
            resources.ApplyResources(this.colActActivation, "colActActivation");
            this.colActActivation.Name = "colActActivation";
            this.colActActivation.ReadOnly = true;
            // 
            // colActVersion
            // 
            this.colActVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActVersion.FillWeight = 5F;
            resources.ApplyResources(this.colActVersion, "colActVersion");
            this.colActVersion.Name = "colActVersion";
            this.colActVersion.ReadOnly = true;
            // 
            // colActLocation
            // 
            this.colActLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActLocation.FillWeight = 11F;
            resources.ApplyResources(this.colActLocation, "colActLocation");
            this.colActLocation.Name = "colActLocation";
            this.colActLocation.ReadOnly = true;
            // 
            // colActTotal
            // 
            this.colActTotal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActTotal.FillWeight = 5F;
            resources.ApplyResources(this.colActTotal, "colActTotal");
            this.colActTotal.Name = "colActTotal";
            this.colActTotal.ReadOnly = true;
            // 
            // colActInUse
            // 
            this.colActInUse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActInUse.FillWeight = 5F;
            resources.ApplyResources(this.colActInUse, "colActInUse");
            this.colActInUse.Name = "colActInUse";
            this.colActInUse.ReadOnly = true;
            // 
            // colActBorrowed
            // 
            this.colActBorrowed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colActBorrowed.FillWeight = 5F;
            resources.ApplyResources(this.colActBorrowed, "colActBorrowed");
            this.colActBorrowed.Name = "colActBorrowed";
            this.colActBorrowed.ReadOnly = true;
            // 
            // colProductVersion
            // 
            resources.ApplyResources(this.colProductVersion, "colProductVersion");
            this.colProductVersion.Name = "colProductVersion";
            this.colProductVersion.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // PageFindActivations
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PageFindActivations";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanelUpper.ResumeLayout(false);
            this.tableLayoutPanelUpper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaths)).EndInit();
            this.tableLayoutPanelTop.ResumeLayout(false);
            this.tableLayoutPanelTop.PerformLayout();
            this.tableLayoutPanelLower.ResumeLayout(false);
            this.flowLayoutPanelLowerButtons.ResumeLayout(false);
            this.flowLayoutPanelLowerButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActivations)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private SplitContainerEx splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelUpper;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLower;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelLowerButtons;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label label2;
        private CustomDataGrid dataGridViewPaths;
        private CustomDataGrid dataGridViewActivations;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkPathUpdate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPathPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActProduct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActExpires;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActActivation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActLocation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActTotal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActInUse;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActBorrowed;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProductVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
    }
}
