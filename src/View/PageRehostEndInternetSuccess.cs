/*
 * Shows the outcome of an online rehost as a read-only grid with a prompt above it. Each time the
 * page becomes active it resets the connection type and history, empties the grid, then appends
 * rows from the presenter's rehost results followed by rows from its receipt results. The error
 * flags of the two fill methods are OR-ed to pick the prompt text. Cells are addressed by the
 * columns' Name strings, so those must stay in step with InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Final page of an online rehost. It lists one row per rehosted activation and per sent
    /// receipt, and sets the prompt to total or partial success, depending on whether any row
    /// carries an error.
    /// </summary>
    public class PageRehostEndInternetSuccess : PageBaseStepper
    {
        #region Component Designer generated code

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelPrompt;
        /// <summary>
        /// Filled only in code; the fill methods index cells by column Name, so renaming a column's
        /// Name breaks them.
        /// </summary>
        private CustomDataGrid gridRehost;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProductName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBinding;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colResult;
        /// <summary>
        /// Sized to Fill with an empty header, it takes the leftover width so the other columns
        /// stay sized to their content.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;

        #endregion Component Designer generated code

        public PageRehostEndInternetSuccess(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            // Must run before the page is first activated, since PageDidBecomeActive uses the grid
            // and label it creates.
            InitializeComponent();
        }

        #region PageBase Overrides

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRehostEndInternetSuccess;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.RehostEndInternetSuccess; }
        }

        /// <summary>
        /// The grid is rebuilt from the presenter's results on every activation.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // This page belongs to the online flow, so it puts that connection type back.
            this.actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnThisComputer);
            ClearHistory();

            // Without this, each revisit would append another copy of the rows to the previous
            // run's rows.
            gridRehost.Rows.Clear();
            bool gotError = FillGridFromRehostResults();
            // Both fill methods run, so every row is shown whatever the first one found.
            gotError |= FillGridFromReceiptResults();

            // When both result lists are null, no rows are added and the total-success text is
            // shown.
            if (gotError)
            {
                labelPrompt.Text = Strings.RehostEndNotTotalSuccess;
            }
            else
            {
                labelPrompt.Text = Strings.RehostEndTotalSuccess;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One row per serial number and binding, as the selection page showed them; the quantities
        /// rehosted add up. Returns true if any row has an error. A null list adds nothing.
        /// </summary>
        private bool FillGridFromRehostResults()
        {
            bool gotError = false;

            RehostList rehostList = this.actionHandler.OnGetRehostResults();
            // A null list is not an error; the method then adds no rows.
            if (null == rehostList)
            {
                return false;
            }

            // The anonymous-type key compares by value. Example: three entries with the same
            // serial and host, PartialQuantity 2, 0, 0 and Quantity 5, 3, 4, make one row with
            // quantity 2 + 3 + 4 = 9.
            foreach (var eachGroup in rehostList.GroupBy(item => new { item.SerialNumber, item.HostID }))
            {
                // GroupBy never yields an empty group. The first entry supplies the name and
                // binding; the first error in the group, if any, is the row's result.
                RehostInfo baseRehost = eachGroup.First();
                RehostInfo failedRehost = eachGroup.FirstOrDefault(r => !String.IsNullOrEmpty(r.Error));

                int index = gridRehost.Rows.Add();
                DataGridViewRow newRow = gridRehost.Rows[index];

                newRow.Cells["colProductName"].Value = baseRehost.ProductName;
                newRow.Cells["colSerialNumber"].Value = baseRehost.SerialNumber;

                // The as cast gives null for any other RehostInfo type, which, like a RehostCm
                // with no Binding, falls back to the raw HostID.
                RehostCm rehostCm = baseRehost as RehostCm;
                if (rehostCm != null && rehostCm.Binding != null)
                {
                    newRow.Cells["colBinding"].Value = rehostCm.Binding.Description;
                }
                else
                {
                    newRow.Cells["colBinding"].Value = baseRehost.HostID;
                }

                // The quantity rehosted is the partial quantity when one was chosen, else the whole.
                newRow.Cells["colQuantity"].Value = eachGroup.Sum(r => (r.PartialQuantity > 0) ? r.PartialQuantity : r.Quantity);

                // An error in any entry of the group wins over both success texts; local or remote
                // success is decided by the first entry alone.
                if (failedRehost != null)
                {
                    newRow.Cells["colResult"].Value = failedRehost.Error;
                    // Setting ErrorText makes the grid mark the row with its error icon.
                    newRow.ErrorText = failedRehost.Error;
                    gotError = true;
                }
                else if (baseRehost.IsLocal)
                {
                    newRow.Cells["colResult"].Value = Strings.RehostSuccess;
                }
                else
                {
                    newRow.Cells["colResult"].Value = Strings.RehostSuccessRemote;
                }
            }

            return gotError;
        }

        /// <summary>
        /// One row per serial number, binding and product version, as the selection page showed
        /// them. A receipt the web service did not take counts as an error. A null list adds nothing.
        /// </summary>
        private bool FillGridFromReceiptResults()
        {
            bool gotError = false;

            IEnumerable<RehostReceipt> receipts = this.actionHandler.OnGetRehostReceiptResults();
            if (null == receipts)
            {
                return false;
            }

            // Grouping also by ProductVersion keeps versions of one product apart. Example: two
            // receipts with Quantity 0 and 2 make one row with quantity 1 + 2 = 3.
            foreach (var eachGroup in receipts.GroupBy(item => new { item.SerialNumber, item.BindingInfo.HostID, item.ProductVersion }))
            {
                RehostReceipt baseReceipt = eachGroup.First();

                int index = gridRehost.Rows.Add();
                DataGridViewRow newRow = gridRehost.Rows[index];

                newRow.Cells["colProductName"].Value = baseReceipt.ProductName;
                newRow.Cells["colSerialNumber"].Value = baseReceipt.SerialNumber;

                // CodeMeter bindings show their description; any other binding shows its
                // technology-specific host ID.
                if (baseReceipt.BindingInfo is BindingCmBase)
                {
                    newRow.Cells["colBinding"].Value = baseReceipt.BindingInfo.Description;
                }
                else
                {
                    newRow.Cells["colBinding"].Value = baseReceipt.BindingInfo.TechSpecificHostID;
                }

                // Counted as on the selection page: a receipt without a quantity stands for one.
                newRow.Cells["colQuantity"].Value = eachGroup.Sum(r => Math.Max(1, r.Quantity));

                // One unsent receipt is enough to mark the whole row and set the page's error
                // flag.
                if (eachGroup.All(r => r.IsSent))
                {
                    newRow.Cells["colResult"].Value = Strings.RehostSuccess;
                }
                else
                {
                    // The web service's message is not kept per receipt, so the row is marked with
                    // the page's partial-success text.
                    newRow.Cells["colResult"].Value = Strings.RehostEndNotTotalSuccess;
                    newRow.ErrorText = Strings.RehostEndNotTotalSuccess;
                    gotError = true;
                }
            }

            return gotError;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Headers are read by resource key from PageRefreshEndSuccess's resources; only the
        /// quantity header comes from Strings. The layout and grid are suspended while built and
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            // The grid shows the same columns as PageRefreshEndSuccess, so the headers with no
            // Strings entry come from its resources (as PageRefreshEndInternetFail takes
            // PageRehostEndInternetFail's). The layout is set here in code.
            System.ComponentModel.ComponentResourceManager twinResources = new System.ComponentModel.ComponentResourceManager(typeof(PageRefreshEndSuccess));
            System.Windows.Forms.DataGridViewCellStyle gridRehostCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.gridRehost = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colProductName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRehost)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridRehost, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // labelPrompt
            //
            this.labelPrompt.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.labelPrompt.Name = "labelPrompt";
            //
            // gridRehost
            //
            this.gridRehost.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProductName,
            this.colSerialNumber,
            this.colBinding,
            this.colQuantity,
            this.colResult,
            this.colBlank});
            gridRehostCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gridRehostCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridRehostCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            gridRehostCellStyle.ForeColor = System.Drawing.Color.Black;
            gridRehostCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridRehostCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridRehostCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridRehost.DefaultCellStyle = gridRehostCellStyle;
            this.gridRehost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRehost.Name = "gridRehost";
            this.gridRehost.ReadOnly = true;
            this.gridRehost.StandardTab = true;
            this.gridRehost.TabIndex = 0;
            //
            // colProductName
            //
            this.colProductName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colProductName.HeaderText = twinResources.GetString("colProductName.HeaderText");
            this.colProductName.Name = "colProductName";
            this.colProductName.ReadOnly = true;
            //
            // colSerialNumber
            //
            this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSerialNumber.HeaderText = twinResources.GetString("colSerialNumber.HeaderText");
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            //
            // colBinding
            //
            this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colBinding.HeaderText = twinResources.GetString("colBinding.HeaderText");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            //
            // colQuantity
            //
            this.colQuantity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQuantity.HeaderText = Strings.ColumnQuantity;
            this.colQuantity.Name = "colQuantity";
            this.colQuantity.ReadOnly = true;
            //
            // colResult
            //
            this.colResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colResult.HeaderText = twinResources.GetString("colResult.HeaderText");
            this.colResult.Name = "colResult";
            this.colResult.ReadOnly = true;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBlank.HeaderText = "";
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // PageRehostEndInternetSuccess
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRehostEndInternetSuccess";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRehost)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
