/*
 * Fills a read-only grid with the borrowed item each time the page becomes active, and lets Next
 * proceed only while that item is in the grid. PageDidBecomeActive clears the grid, asks the
 * presenter for the feature, adds one row when the feature has a source and a destination, and
 * otherwise shows the error prompt. NavigateToNextPageApproved asks the presenter to import the
 * update and write the receipt; an empty error string approves the move. On any other string it
 * shows the error, empties the grid and posts "NextStepEnableUpdated", as PageDidBecomeActive does
 * after each fill.
 */
using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Borrow By File page - on the destination computer, shows the borrowed activation the data
    /// file carries; Next imports the borrow update and writes the receipt into the file.
    /// Counterpart of PageReturnByFileImportUpdateCreateReceipt.
    /// </summary>
    public class PageBorrowByFileImportUpdateCreateReceipt : PageBaseStepper
    {
        #region Instance Data Members

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label labelPrompt;
        /// <summary>
        /// Its row count, always 0 or 1, is the only input to IsNextStepEnabled.
        /// </summary>
        private CustomDataGrid gridBorrow;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestination;
        /// <summary>
        /// Its Fill mode takes the width left over, so the five AllCells columns keep the width of
        /// their content.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;

        #endregion

        public PageBorrowByFileImportUpdateCreateReceipt(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        #region Page Status

        /// <summary>
        /// Gets name to display in History View
        /// </summary>
        public override String PageNavigationTitle { get { return Strings.NavTitlePageBorrowByFileImportUpdateCreateReceipt; } }

        /// <summary>
        /// Gets the associated page Id.
        /// </summary>
        public override PageID GetPageID { get { return PageID.BorrowByFileImportUpdateCreateReceipt; } }

        #endregion

        /// <summary>
        /// Called when the page becomes active: the grid is filled again from the data file.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // Each activation adds at most one row, so clearing first keeps the grid at one row
            // when the page is shown again.
            gridBorrow.Rows.Clear();
            FeatureInfoCm feature = actionHandler.OnGetBorrowByFileFeature();
            // The default prompt is set before the check so an error text from an earlier failed
            // import is replaced.
            labelPrompt.Text = Strings.BorrowByFileImportUpdateDefaultLabel;

            // display the borrowed item in the grid
            if (feature != null && feature.Source != null && feature.SelectedDestination != null)
            {
                // Cells are found by column Name, so the Name strings set in InitializeComponent
                // must stay as they are.
                Int32 index = gridBorrow.Rows.Add();
                DataGridViewRow row = gridBorrow.Rows[index];
                row.Cells[colProduct.Name].Value = feature.ProductName;
                row.Cells[colSerial.Name].Value = feature.SerialNumber;
                row.Cells[colVersion.Name].Value = feature.Version;
                row.Cells[colSource.Name].Value = feature.Source.LocationIdentifier;
                row.Cells[colDestination.Name].Value = feature.SelectedDestination.LocationIdentifier;
            }
            else
            {
                // No row is added here, so IsNextStepEnabled returns false and Next stays off.
                labelPrompt.Text = Strings.BorrowByFileImportUpdateErrorLabel;
            }

            // Posted on both branches because the clear above may have changed the row count even
            // when no row is added.
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        /// <summary>
        /// True only while the borrowed item is in the grid, which needs valid data in the file and
        /// no failed import.
        /// </summary>
        public override Boolean IsNextStepEnabled { get { return (0 < gridBorrow.Rows.Count); } }

        /// <summary>
        /// Imports the borrow update and writes the receipt into the data file. The next page shows
        /// where the file is.
        /// </summary>
        public override Boolean NavigateToNextPageApproved()
        {
            // A null or empty result means the update was imported and the receipt was written.
            String resultError = actionHandler.OnImportBorrowUpdateAndCreateReceipt();
            if (String.IsNullOrEmpty(resultError))
            {
                // The row stays in the grid on success, so Next remains enabled.
                labelPrompt.Text = Strings.BorrowByFileImportSuccessful;
                return true;
            }

            // Clearing the grid on failure disables Next until the page is made active again and
            // reloads the item.
            labelPrompt.Text = resultError;
            gridBorrow.Rows.Clear();
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            return false;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            // The grid shows the same columns as PageReturnByFileImportUpdateCreateReceipt, so the
            // column headers come from its resources (as PageRefreshEndInternetFail takes
            // PageRehostEndInternetFail's). The layout is set here in code.
            System.ComponentModel.ComponentResourceManager twinResources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnByFileImportUpdateCreateReceipt));
            System.Windows.Forms.DataGridViewCellStyle gridBorrowCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.gridBorrow = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBorrow)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanelOuter
            //
            this.tableLayoutPanelOuter.ColumnCount = 1;
            this.tableLayoutPanelOuter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelOuter.RowCount = 2;
            this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelOuter.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.gridBorrow, 0, 1);
            this.tableLayoutPanelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelOuter.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            this.tableLayoutPanelOuter.TabIndex = 0;
            //
            // labelPrompt
            //
            this.labelPrompt.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.labelPrompt.Name = "labelPrompt";
            //
            // gridBorrow
            //
            this.gridBorrow.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProduct,
            this.colSerial,
            this.colVersion,
            this.colSource,
            this.colDestination,
            this.colBlank});
            gridBorrowCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gridBorrowCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridBorrowCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            gridBorrowCellStyle.ForeColor = System.Drawing.Color.Black;
            gridBorrowCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridBorrowCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridBorrowCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridBorrow.DefaultCellStyle = gridBorrowCellStyle;
            this.gridBorrow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBorrow.Name = "gridBorrow";
            this.gridBorrow.ReadOnly = true;
            this.gridBorrow.RowHeadersVisible = false;
            this.gridBorrow.StandardTab = true;
            this.gridBorrow.TabIndex = 0;
            //
            // colProduct
            //
            this.colProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colProduct.HeaderText = twinResources.GetString("colProduct.HeaderText");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            //
            // colSerial
            //
            this.colSerial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSerial.HeaderText = twinResources.GetString("colSerial.HeaderText");
            this.colSerial.Name = "colSerial";
            this.colSerial.ReadOnly = true;
            //
            // colVersion
            //
            this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colVersion.HeaderText = twinResources.GetString("colVersion.HeaderText");
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            //
            // colSource
            //
            this.colSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSource.HeaderText = twinResources.GetString("colSource.HeaderText");
            this.colSource.Name = "colSource";
            this.colSource.ReadOnly = true;
            //
            // colDestination
            //
            this.colDestination.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colDestination.HeaderText = twinResources.GetString("colDestination.HeaderText");
            this.colDestination.Name = "colDestination";
            this.colDestination.ReadOnly = true;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBlank.HeaderText = "";
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // PageBorrowByFileImportUpdateCreateReceipt
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageBorrowByFileImportUpdateCreateReceipt";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBorrow)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
