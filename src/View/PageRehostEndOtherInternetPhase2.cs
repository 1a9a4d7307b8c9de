/*
 * Shows the outcome of the second phase of a disconnected rehost in a grid. When the page becomes
 * active, it clears the wizard history and reads the presenter's update results. It writes one row
 * for each distinct combination of serial number, binding and product version, marks rows that
 * carry error text, and picks the overall prompt by whether any row failed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageRehostEndOtherInternetPhase2 : PageBaseStepper
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelPrompt;
        private CustomDataGrid gridRehost;
        private DataGridViewTextBoxColumn colProductName;
        private DataGridViewTextBoxColumn colSerialNumber;
        private DataGridViewTextBoxColumn colBinding;
        private DataGridViewTextBoxColumn colProductVersion;
        private DataGridViewTextBoxColumn colResult;
        private DataGridViewTextBoxColumn colBlank;

        #endregion Component Designer generated code

        public PageRehostEndOtherInternetPhase2(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {

            InitializeComponent();
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRehostEndOtherInternetPhase2;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.RehostEndOtherInternetPhase2; }
        }

        public override void PageDidBecomeActive()
        {
            actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnAnotherComputer);
            // Clearing history is forwarded to the parent wizard and does nothing when the page
            // has no StepControl parent.
            ClearHistory();

            var updateResults = actionHandler.UpdateResults;
            // With no results the method returns before the grid is cleared, so rows from an
            // earlier activation remain and the prompt is left unchanged.
            if (updateResults == null)
            {
                return;
            }
            var bErrors = false;
            this.gridRehost.Rows.Clear();
            // The anonymous-type key compares its three members by value. For example, three
            // results that share serial, binding and version collapse into one row, while a result
            // with a different version starts a new row.
            foreach (var resultGroup in updateResults.GroupBy(result => new
            {
                SerialNumber = result.SerialNumber,
                BindingId = result.BindingId,
                ProductVersion = result.ProductVersion
            }))
            {
                // A group always has at least one element, so this is never null. The group shows
                // its first failed result, or its first result when none failed.
                var result = resultGroup.FirstOrDefault(r => !string.IsNullOrEmpty(r.ErrorText)) ?? resultGroup.First();
                var rowIndex = gridRehost.Rows.Add();
                var row = gridRehost.Rows[rowIndex];
                row.Cells["colProductName"].Value = result.ProductName;
                row.Cells["colSerialNumber"].Value = result.SerialNumber;
                row.Cells["colBinding"].Value = result.BindingId;
                row.Cells["colProductVersion"].Value = result.ProductVersion;
                row.Cells["colresult"].Value = result.ErrorText;
                // A failed row gets the grid row's error text and marks the whole page as not
                // fully successful. Otherwise the success string is written instead of the empty
                // error text.
                if (!string.IsNullOrEmpty(result.ErrorText))
                {
                    // Highlight any row where the result text isn't success
                    row.ErrorText = result.ErrorText;
                    bErrors = true;
                }
                else
                {
                    row.Cells["colresult"].Value = Strings.RehostStepThreeDisconnectedSuccess;
                }
            }

            // Update the overall message
            if (bErrors)
            {
                // A single failed group is enough to show the partial-success prompt. The success
                // prompt appears when every group is error-free, and also when the results list is
                // empty.
                this.labelPrompt.Text = Strings.RehostEndNotTotalSuccess;
            }
            else
            {
                this.labelPrompt.Text = Strings.RehostStepThreeDisconnectedSuccess;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The first five columns size to their content and are read-only, and the last, blank
        /// column fills the remaining width so the grid spans the page.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRehostEndOtherInternetPhase2));
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();

            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.gridRehost = new CustomDataGrid();
            this.colProductName = new DataGridViewTextBoxColumn();
            this.colSerialNumber = new DataGridViewTextBoxColumn();
            this.colBinding = new DataGridViewTextBoxColumn();
            this.colProductVersion = new DataGridViewTextBoxColumn();
            this.colResult = new DataGridViewTextBoxColumn();
            this.colBlank = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRehost)).BeginInit();
            this.SuspendLayout();

            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridRehost, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // labelPrompt
            //
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.labelPrompt.Name = "labelPrompt";
            //
            // gridRehost
            //
            this.gridRehost.Columns.AddRange(new DataGridViewColumn[] {
            this.colProductName,
            this.colSerialNumber,
            this.colBinding,
            this.colProductVersion,
            this.colResult,
            this.colBlank});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.gridRehost.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.gridRehost, "gridRehost");
            this.gridRehost.Name = "gridRehost";
            //
            // colProductName
            //
            this.colProductName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProductName, "colProductName");
            this.colProductName.Name = "colProductName";
            this.colProductName.ReadOnly = true;
            //
            // colSerialNumber
            //
            this.colSerialNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            //
            // colBinding
            //
            this.colBinding.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            //
            // colProductVersion
            //
            this.colProductVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProductVersion, "colProductVersion");
            this.colProductVersion.Name = "colProductVersion";
            this.colProductVersion.ReadOnly = true;
            //
            // colResult
            //
            this.colResult.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colResult, "colResult");
            this.colResult.Name = "colResult";
            this.colResult.ReadOnly = true;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;

            //
            // PageRehostEndOtherInternetPhase2
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRehostEndOtherInternetPhase2";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRehost)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
