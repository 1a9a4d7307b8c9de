using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageEnterQuantities : PageBaseStepper
    {
        private IContainer components;

        private TableLayoutPanel tableLayoutPanelOuter;
        private Label label1;
        private CustomDataGrid dataGridActivationRequests;
        private DataGridViewTextBoxColumn colQtyToDownload;
        private DataGridViewTextBoxColumn colAvailable;
        private DataGridViewTextBoxColumn colProduct;
        private DataGridViewComboBoxColumn colEarliestVersion;
        private DataGridViewTextBoxColumn colBinding;
        private DataGridViewComboBoxColumn colDestination;
        private DataGridViewTextBoxColumn colSerialNumber;
        private DataGridViewTextBoxColumn colProductKey;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colBlank;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageEnterQuantities));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new TableLayoutPanel();
            this.label1 = new Label();
            this.dataGridActivationRequests = new CustomDataGrid();
            this.colQtyToDownload = new DataGridViewTextBoxColumn();
            this.colAvailable = new DataGridViewTextBoxColumn();
            this.colProduct = new DataGridViewTextBoxColumn();
            this.colEarliestVersion = new DataGridViewComboBoxColumn();
            this.colBinding = new DataGridViewTextBoxColumn();
            this.colDestination = new DataGridViewComboBoxColumn();
            this.colSerialNumber = new DataGridViewTextBoxColumn();
            this.colProductKey = new DataGridViewTextBoxColumn();
            this.colType = new DataGridViewTextBoxColumn();
            this.colBlank = new DataGridViewTextBoxColumn();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((ISupportInitialize)(this.dataGridActivationRequests)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.dataGridActivationRequests, 0, 1);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dataGridActivationRequests
            // 
            this.dataGridActivationRequests.Columns.AddRange(new DataGridViewColumn[] {
            this.colQtyToDownload,
            this.colAvailable,
            this.colProduct,
            this.colEarliestVersion,
            this.colBinding,
            this.colDestination,
            this.colSerialNumber,
            this.colProductKey,
            this.colType,
            this.colBlank});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Arial", 9.75F);
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridActivationRequests.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridActivationRequests, "dataGridActivationRequests");
            this.dataGridActivationRequests.Name = "dataGridActivationRequests";
            this.dataGridActivationRequests.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridActivationRequests_CellEndEdit);
            this.dataGridActivationRequests.CurrentCellDirtyStateChanged += new EventHandler(this.dataGridActivationRequests_CurrentCellDirtyStateChanged);
            this.dataGridActivationRequests.DataError += new DataGridViewDataErrorEventHandler(this.dataGridActivationRequests_DataError);
            this.dataGridActivationRequests.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridActivationRequests_EditingControlShowing);
            // 
            // colQtyToDownload
            // 
            this.colQtyToDownload.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.NullValue = "N/A";
            this.colQtyToDownload.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.colQtyToDownload, "colQtyToDownload");
            this.colQtyToDownload.MaxInputLength = 5;
            this.colQtyToDownload.Name = "colQtyToDownload";
            // 
            // colAvailable
            // 
            this.colAvailable.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colAvailable, "colAvailable");
            this.colAvailable.Name = "colAvailable";
            this.colAvailable.ReadOnly = true;
            // 
            // colProduct
            // 
            this.colProduct.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProduct, "colProduct");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            // 
            // colEarliestVersion
            // 
            this.colEarliestVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.NullValue = "N/A";
            this.colEarliestVersion.DefaultCellStyle = dataGridViewCellStyle3;
            this.colEarliestVersion.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.colEarliestVersion.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.colEarliestVersion, "colEarliestVersion");
            this.colEarliestVersion.Name = "colEarliestVersion";
            // 
            // colBinding
            // 
            this.colBinding.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colBinding.FillWeight = 40F;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colDestination
            // 
            this.colDestination.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colDestination.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colDestination.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.colDestination, "colDestination");
            this.colDestination.Name = "colDestination";
            this.colDestination.Resizable = DataGridViewTriState.True;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            // 
            // colProductKey
            // 
            this.colProductKey.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProductKey, "colProductKey");
            this.colProductKey.Name = "colProductKey";
            this.colProductKey.ReadOnly = true;
            // 
            // colType
            // 
            this.colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // PageEnterQuantities
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageEnterQuantities";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((ISupportInitialize)(this.dataGridActivationRequests)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
