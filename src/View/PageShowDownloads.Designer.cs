namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageShowDownloads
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageShowDownloads));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.flowLayoutPanelUpperButtonsRight = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonImportHostIDs = new System.Windows.Forms.Button();
			this.dataGridDownloads = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonBrowseActivationDirectory = new System.Windows.Forms.Button();
			this.richTextCompletion = new TorvaZa.SolviTo.FTAManager.View.RichTextBoxPrintCtrl();
			this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
			this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colEarliestVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLocation = new System.Windows.Forms.DataGridViewLinkColumn();
			this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.flowLayoutPanelUpperButtonsLeft.SuspendLayout();
			this.flowLayoutPanelUpperButtonsRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridDownloads)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.tableLayoutPanelOuter.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelButtons
			// 
			resources.ApplyResources(this.tableLayoutPanelButtons, "tableLayoutPanelButtons");
			this.tableLayoutPanelButtons.Controls.Add(this.flowLayoutPanelUpperButtonsLeft, 0, 0);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			// 
			// flowLayoutPanelUpperButtonsLeft
			// 
			resources.ApplyResources(this.flowLayoutPanelUpperButtonsLeft, "flowLayoutPanelUpperButtonsLeft");
			this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonAdd);
			this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonDelete);
			this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseVisualStyleBackColor = false;
			// 
			// buttonDelete
			// 
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.UseVisualStyleBackColor = false;
			// 
			// flowLayoutPanelUpperButtonsRight
			// 
			resources.ApplyResources(this.flowLayoutPanelUpperButtonsRight, "flowLayoutPanelUpperButtonsRight");
			this.flowLayoutPanelUpperButtonsRight.Controls.Add(this.buttonImportHostIDs);
			this.flowLayoutPanelUpperButtonsRight.Name = "flowLayoutPanelUpperButtonsRight";
			// 
			// buttonImportHostIDs
			// 
			resources.ApplyResources(this.buttonImportHostIDs, "buttonImportHostIDs");
			this.buttonImportHostIDs.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonImportHostIDs.Name = "buttonImportHostIDs";
			this.buttonImportHostIDs.UseVisualStyleBackColor = false;
			// 
			// dataGridDownloads
			// 
			this.dataGridDownloads.AllowUserToDeleteRows = false;
			this.dataGridDownloads.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProduct,
            this.colSerialNumber,
            this.colEarliestVersion,
            this.colBinding,
            this.colQty,
            this.colLocation,
            this.colBlank});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridDownloads.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dataGridDownloads, "dataGridDownloads");
			this.dataGridDownloads.Name = "dataGridDownloads";
			this.dataGridDownloads.ReadOnly = true;
			this.dataGridDownloads.StandardTab = true;
			this.dataGridDownloads.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridDownloads_CellContentClick);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.buttonPrint);
			this.flowLayoutPanel1.Controls.Add(this.buttonBrowseActivationDirectory);
			this.flowLayoutPanel1.Controls.Add(this.richTextCompletion);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// buttonPrint
			// 
			resources.ApplyResources(this.buttonPrint, "buttonPrint");
			this.buttonPrint.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.UseVisualStyleBackColor = false;
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonBrowseActivationDirectory
			// 
			resources.ApplyResources(this.buttonBrowseActivationDirectory, "buttonBrowseActivationDirectory");
			this.buttonBrowseActivationDirectory.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonBrowseActivationDirectory.Name = "buttonBrowseActivationDirectory";
			this.buttonBrowseActivationDirectory.UseVisualStyleBackColor = false;
			this.buttonBrowseActivationDirectory.Click += new System.EventHandler(this.buttonBrowseActivationDirectory_Click);
			// 
			// richTextCompletion
			// 
			resources.ApplyResources(this.richTextCompletion, "richTextCompletion");
			this.richTextCompletion.Name = "richTextCompletion";
			this.richTextCompletion.ReadOnly = true;
			// 
			// tableLayoutPanelOuter
			// 
			resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
			this.tableLayoutPanelOuter.Controls.Add(this.tableLayoutPanel1, 0, 3);
			this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanelOuter.Controls.Add(this.dataGridDownloads, 0, 2);
			this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
			// 
			// colProduct
			// 
			this.colProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colProduct, "colProduct");
			this.colProduct.Name = "colProduct";
			this.colProduct.ReadOnly = true;
			// 
			// colSerialNumber
			// 
			this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
			this.colSerialNumber.Name = "colSerialNumber";
			this.colSerialNumber.ReadOnly = true;
			// 
			// colEarliestVersion
			// 
			this.colEarliestVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colEarliestVersion, "colEarliestVersion");
			this.colEarliestVersion.Name = "colEarliestVersion";
			this.colEarliestVersion.ReadOnly = true;
			// 
			// colBinding
			// 
			this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colBinding, "colBinding");
			this.colBinding.Name = "colBinding";
			this.colBinding.ReadOnly = true;
			// 
			// colQty
			// 
			this.colQty.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colQty.FillWeight = 30F;
			resources.ApplyResources(this.colQty, "colQty");
			this.colQty.Name = "colQty";
			this.colQty.ReadOnly = true;
			// 
			// colLocation
			// 
			this.colLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colLocation, "colLocation");
			this.colLocation.Name = "colLocation";
			this.colLocation.ReadOnly = true;
			// 
			// colBlank
			// 
			this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.colBlank, "colBlank");
			this.colBlank.Name = "colBlank";
			this.colBlank.ReadOnly = true;
			// 
			// PageShowDownloads
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanelOuter);
			this.Name = "PageShowDownloads";
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.flowLayoutPanelUpperButtonsLeft.ResumeLayout(false);
			this.flowLayoutPanelUpperButtonsRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridDownloads)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanelOuter.ResumeLayout(false);
			this.tableLayoutPanelOuter.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsRight;
        private System.Windows.Forms.Button buttonImportHostIDs;
        private CustomDataGrid dataGridDownloads;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonPrint;
        private System.Windows.Forms.Button buttonBrowseActivationDirectory;
        private RichTextBoxPrintCtrl richTextCompletion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEarliestVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBinding;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQty;
        private System.Windows.Forms.DataGridViewLinkColumn colLocation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
    }
}
