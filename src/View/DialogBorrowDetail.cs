/*
 * Fills a borrow summary once, in the constructor, and keeps no state afterwards; the action
 * handler is used there and not stored. The constructor first works out the usable borrow limit
 * from the activation and its expiry, then shows or hides the two limit labels, and last asks the
 * handler for the borrow list and adds one grid row per entry. If no list comes back, the grid
 * stays empty while the labels stay set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Lists the borrows of an activation: one row per borrow, with the computer, the quantity,
    /// and when the borrow started and ends. Above the list, the longest borrow the activation
    /// allows and, while it can be borrowed, how far a borrow made now could reach. Opened from the
    /// borrowed count on the find activations page.
    /// </summary>
    public class DialogBorrowDetail : Form
    {
        #region Instance Data Members

        private TableLayoutPanel tableLayoutPanel1;
        private Label labelProduct;
        private Label labelMaxBorrowTime;
        private Label labelCanBorrowUntil;
        /// <summary>
        /// Fixed at 520 by 180, so a long list scrolls inside the grid instead of growing the
        /// dialog.
        /// </summary>
        private CustomDataGrid gridDetails;
        private DataGridViewTextBoxColumn colComputer;
        private DataGridViewTextBoxColumn colQuantity;
        private DataGridViewTextBoxColumn colBorrowDate;
        private DataGridViewTextBoxColumn colBorrowExpiration;
        /// <summary>
        /// Fill mode gives this column all leftover width, so the four data columns keep their
        /// content width.
        /// </summary>
        private DataGridViewTextBoxColumn colBlank;
        private Button buttonOK;

        #endregion

        #region Constructor

        public DialogBorrowDetail(IUserActionHandler actionHandler, FeatureInfo feature)
        {
            InitializeComponent();

            this.labelProduct.Text = feature.ProductName;

            // The longest term: the activation's own maximum, and no later than the end of its
            // expiry day (as the borrow pages limit it).
            int maxBorrowHours = (int)feature.MaxBorrowHours;
            if (feature.ExpiryDate != null)
            {
                // The expiry can only shorten the limit. For example, a maximum of 72 hours with
                // 30 hours left to expiry gives 30.
                maxBorrowHours = Math.Min(maxBorrowHours, actionHandler.GetHoursToExpiry(feature.ExpiryDate));
            }

            // This line shows the activation's own maximum, not the shortened value; it is hidden
            // when the maximum is zero or less.
            if (feature.MaxBorrowHours > 0)
            {
                this.labelMaxBorrowTime.Text = String.Format(Strings.MaxBorrowTimeFormat, feature.MaxBorrowHours);
            }
            else
            {
                this.labelMaxBorrowTime.Visible = false;
            }

            // This line uses the shortened value. With 30 hours it shows now plus 30 hours, and it
            // is hidden once expiry leaves no time or the activation cannot be borrowed.
            if (feature.IsBorrowable && maxBorrowHours > 0)
            {
                this.labelCanBorrowUntil.Text = String.Format(Strings.CanBorrowUntil, FormatDateTime(DateTime.Now.AddHours(maxBorrowHours)));
            }
            else
            {
                this.labelCanBorrowUntil.Visible = false;
            }

            List<ConcurrentFeatureDetail> details = actionHandler.GetBorrowDetails(feature);
            if (details == null)
            {
                // The labels are already set, so an absent list only leaves the grid empty.
                return;
            }

            foreach (ConcurrentFeatureDetail detail in details)
            {
                int index = this.gridDetails.Rows.Add();
                DataGridViewRow row = this.gridDetails.Rows[index];
                // Cells are found by column Name, which must match the names given in
                // InitializeComponent.
                row.Cells["colComputer"].Value = detail.Computer;
                row.Cells["colQuantity"].Value = detail.Quantity;

                // When the list gives no start and this activation is a borrow held here, the
                // start is asked for separately, as on the return pages.
                DateTime? start = detail.Start;
                if (!start.HasValue && feature.IsBorrowed)
                {
                    start = actionHandler.GetBorrowStart(feature);
                }
                // If no start can be found, the cell shows a localized placeholder instead of a
                // date.
                row.Cells["colBorrowDate"].Value = start.HasValue ? FormatDateTime(start.Value) : Strings.BorrowStartNotAvailable;

                // Without an end, the expiration cell stays blank.
                if (detail.End.HasValue)
                {
                    row.Cells["colBorrowExpiration"].Value = FormatDateTime(detail.End.Value);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Short date and short time, as the borrow and return pages show them.
        /// </summary>
        private static string FormatDateTime(DateTime dateTime)
        {
            // Both parts follow the current culture's short patterns.
            return String.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToShortTimeString());
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays the dialog out in code: the product and the two limits, the list of fixed size and
        /// the button. The form sizes itself to the table.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle gridDetailsCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelMaxBorrowTime = new System.Windows.Forms.Label();
            this.labelCanBorrowUntil = new System.Windows.Forms.Label();
            this.gridDetails = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colComputer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorrowDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorrowExpiration = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.labelProduct, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelMaxBorrowTime, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelCanBorrowUntil, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gridDetails, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(12);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // labelProduct
            //
            this.labelProduct.AutoSize = true;
            this.labelProduct.Margin = new System.Windows.Forms.Padding(3, 0, 3, 12);
            this.labelProduct.MaximumSize = new System.Drawing.Size(520, 0);
            this.labelProduct.Name = "labelProduct";
            //
            // labelMaxBorrowTime
            //
            this.labelMaxBorrowTime.AutoSize = true;
            this.labelMaxBorrowTime.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.labelMaxBorrowTime.MaximumSize = new System.Drawing.Size(520, 0);
            this.labelMaxBorrowTime.Name = "labelMaxBorrowTime";
            //
            // labelCanBorrowUntil
            //
            this.labelCanBorrowUntil.AutoSize = true;
            this.labelCanBorrowUntil.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.labelCanBorrowUntil.MaximumSize = new System.Drawing.Size(520, 0);
            this.labelCanBorrowUntil.Name = "labelCanBorrowUntil";
            //
            // gridDetails
            //
            this.gridDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colComputer,
            this.colQuantity,
            this.colBorrowDate,
            this.colBorrowExpiration,
            this.colBlank});
            gridDetailsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridDetailsCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridDetailsCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            gridDetailsCellStyle.ForeColor = System.Drawing.Color.Black;
            gridDetailsCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridDetailsCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridDetailsCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridDetails.DefaultCellStyle = gridDetailsCellStyle;
            this.gridDetails.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.gridDetails.Name = "gridDetails";
            this.gridDetails.ReadOnly = true;
            this.gridDetails.RowHeadersVisible = false;
            this.gridDetails.Size = new System.Drawing.Size(520, 180);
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
            // colBorrowDate
            //
            this.colBorrowDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colBorrowDate.HeaderText = Strings.ColumnBorrowDate;
            this.colBorrowDate.Name = "colBorrowDate";
            this.colBorrowDate.ReadOnly = true;
            //
            // colBorrowExpiration
            //
            this.colBorrowExpiration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colBorrowExpiration.HeaderText = Strings.ColumnBorrowExpiration;
            this.colBorrowExpiration.Name = "colBorrowExpiration";
            this.colBorrowExpiration.ReadOnly = true;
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
            // DialogBorrowDetail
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
            this.Name = "DialogBorrowDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Strings.CaptionBorrowDetail;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
