/*
 * Shows who holds one feature right now. The constructor lays out the controls, puts the product
 * name in the label, fetches the in-use details once through the action handler and adds one
 * read-only row per detail. The list is not refreshed while the dialog is open. OK is both the
 * accept and the cancel button, so Enter and Escape each close the dialog with DialogResult.OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Lists who uses an activation: one row per use, with the computer, the quantity and the kind
    /// of use. Opened from the in-use count on the find activations page.
    /// </summary>
    public class DialogInUseDetail : Form
    {
        #region Instance Data Members

        private TableLayoutPanel tableLayoutPanel1;
        private Label labelProduct;
        private CustomDataGrid gridDetails;
        private DataGridViewTextBoxColumn colComputer;
        private DataGridViewTextBoxColumn colQuantity;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colBlank;
        private Button buttonOK;

        #endregion

        #region Constructor

        /// <summary>
        /// feature and actionHandler are used without a null check, so a null for either throws
        /// here.
        /// </summary>
        public DialogInUseDetail(IUserActionHandler actionHandler, FeatureInfo feature)
        {
            InitializeComponent();

            this.labelProduct.Text = feature.ProductName;

            List<ConcurrentFeatureDetail> details = actionHandler.GetInUseDetails(feature);
            // A null result leaves the product name above an empty grid. An empty list gives the
            // same view through the loop.
            if (details == null)
            {
                return;
            }

            foreach (ConcurrentFeatureDetail detail in details)
            {
                int index = this.gridDetails.Rows.Add();
                DataGridViewRow row = this.gridDetails.Rows[index];
                row.Cells["colComputer"].Value = detail.Computer;
                // The quantity is stored as a value, not as text, and the grid formats it for
                // display.
                row.Cells["colQuantity"].Value = detail.Quantity;
                // A use with an end time is a borrow; any other use is a floating checkout.
                row.Cells["colType"].Value = detail.End.HasValue ? Strings.ActivationTypeBorrowed : Strings.ActivationTypeFloating;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays the dialog out in code: the product, the list of fixed size and the button. The
        /// form sizes itself to the table.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle gridDetailsCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelProduct = new System.Windows.Forms.Label();
            this.gridDetails = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colComputer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetails)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.labelProduct, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridDetails, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(12);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // labelProduct
            //
            this.labelProduct.AutoSize = true;
            this.labelProduct.Margin = new System.Windows.Forms.Padding(3, 0, 3, 12);
            this.labelProduct.MaximumSize = new System.Drawing.Size(480, 0);
            this.labelProduct.Name = "labelProduct";
            //
            // gridDetails
            //
            this.gridDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colComputer,
            this.colQuantity,
            this.colType,
            this.colBlank});
            gridDetailsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridDetailsCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridDetailsCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            gridDetailsCellStyle.ForeColor = System.Drawing.Color.Black;
            gridDetailsCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridDetailsCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridDetailsCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridDetails.DefaultCellStyle = gridDetailsCellStyle;
            this.gridDetails.Name = "gridDetails";
            this.gridDetails.ReadOnly = true;
            this.gridDetails.RowHeadersVisible = false;
            this.gridDetails.Size = new System.Drawing.Size(480, 180);
            this.gridDetails.StandardTab = true;
            this.gridDetails.TabIndex = 1;
            //
            // colComputer
            //
            this.colComputer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colComputer.HeaderText = Strings.ColumnComputer;
            this.colComputer.Name = "colComputer";
            this.colComputer.ReadOnly = true;
            //
            // colQuantity
            //
            this.colQuantity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQuantity.HeaderText = Strings.ColumnQuantity;
            this.colQuantity.Name = "colQuantity";
            this.colQuantity.ReadOnly = true;
            //
            // colType
            //
            this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colType.HeaderText = Strings.ColumnType;
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBlank.HeaderText = "";
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.AutoSize = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.buttonOK.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = Strings.OK;
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // DialogInUseDetail
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogInUseDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Strings.CaptionUsageDetail;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
