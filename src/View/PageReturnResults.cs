/*
 * Fills a wizard page's read-only results grid with features reported as successfully returned,
 * and the grid is rebuilt each time the page becomes active. Each feature becomes one row with
 * product, activation name, borrow date, source and destination. The borrow date comes either from
 * the feature itself or from the action handler. Source and destination come from the location
 * data of Cm features, or show a not-applicable mark for other technologies. The rest is designer
 * layout for the grid and its columns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageReturnResults : PageBaseStepper
    {
        public PageReturnResults(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
        {
            this.InitializeComponent();
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleReturnResults;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.ReturnResults;
            }
        }

        /// <summary>
        /// Clearing history and all rows first means returning to this page never duplicates rows;
        /// a null result from the handler leaves the grid empty.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            ClearHistory();
            this.gridResults.Rows.Clear();

            var features = actionHandler.OnGetSuccessfulReturns();
            if (features == null) { return; }

            foreach (FeatureInfo feature in features)
            {
                int index = this.gridResults.Rows.Add();
                DataGridViewRow row = this.gridResults.Rows[index];

                row.Cells["colProduct"].Value = feature.ProductName;
                row.Cells["colActivation"].Value = feature.FeatureName;
                // The borrow date is taken from the feature's own BorrowStartTime first, then for
                // Cm features from a lookup through the action handler, with a failure text if
                // that yields nothing; non-Cm features without a start time leave the cell blank.
                if (feature.BorrowStartTime.HasValue)
                {
                    DateTime borrowDate = feature.BorrowStartTime.Value;
                    row.Cells["colBorrowDate"].Value = string.Format("{0} {1}", 
                        borrowDate.ToShortDateString(), borrowDate.ToShortTimeString());
                }
                else if (feature.UnderlyingTechnology == FeatureInfo.Technology.Cm)
                {
                    DateTime? borrowStart = actionHandler.GetBorrowStart(feature);
                    if (borrowStart.HasValue)
                    {
                        DateTime start = borrowStart.Value;
                        row.Cells["colBorrowDate"].Value = string.Format("{0} {1}",
                            start.ToShortDateString(), start.ToShortTimeString());
                    }
                    else
                    {
                        row.Cells["colBorrowDate"].Value = Strings.FailedToFindBorrowStart;
                    }
                }
                row.Cells["colSource"].Value = GetSourceDisplay(feature);
                row.Cells["colDestination"].Value = GetDestinationDisplay(feature);
                // Sorting runs after each added row, so once the loop ends the grid is ordered by
                // activation name ascending; with no features it never runs.
                this.gridResults.Sort(this.gridResults.Columns["colActivation"], ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// For Cm technology, returns the location identifier of SelectedDestination when the
        /// feature is a FeatureInfoCm with that value set, and an empty string otherwise; other
        /// technologies get the not-applicable abbreviation.
        /// </summary>
        private string GetSourceDisplay(FeatureInfo feature)
        {
            string source = "";
            if (feature.UnderlyingTechnology == FeatureInfo.Technology.Cm)
            {
                if (feature is FeatureInfoCm featureCm && featureCm.SelectedDestination != null)
                {
                    source = featureCm.SelectedDestination.LocationIdentifier;
                }
            }
            else
            {
                source = Strings.NotApplicableAbbr;
            }
            return source;
        }

        /// <summary>
        /// Same shape as GetSourceDisplay but reads the Cm Source location, so this column shows
        /// Source's identifier, empty when it is missing, and not-applicable for other
        /// technologies.
        /// </summary>
        private string GetDestinationDisplay(FeatureInfo feature)
        {
            string destination = "";
            if (feature.UnderlyingTechnology == FeatureInfo.Technology.Cm)
            {
                if (feature is FeatureInfoCm featureCm && featureCm.Source != null)
                {
                    destination = featureCm.Source.LocationIdentifier;
                }
            }
            else
            {
                destination = Strings.NotApplicableAbbr;
            }
            return destination;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The designer container is disposed only on explicit disposal, before the base page
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnResults));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.gridResults = new CustomDataGrid();
            this.label1 = new Label();
            this.colProduct = new DataGridViewTextBoxColumn();
            this.colActivation = new DataGridViewTextBoxColumn();
            this.colDestination = new DataGridViewTextBoxColumn();
            this.colSource = new DataGridViewTextBoxColumn();
            this.colBorrowDate = new DataGridViewTextBoxColumn();
            this.colBlank = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gridResults, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // gridResults
            // 
            this.gridResults.Columns.AddRange(new DataGridViewColumn[] {
            this.colProduct,
            this.colActivation,
            this.colDestination,
            this.colSource,
            this.colBorrowDate,
            this.colBlank});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.gridResults.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.gridResults, "gridResults");
            this.gridResults.Name = "gridResults";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // colProduct
            // 
            this.colProduct.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProduct, "colProduct");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            // 
            // colActivation
            // 
            this.colActivation.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colActivation, "colActivation");
            this.colActivation.Name = "colActivation";
            this.colActivation.ReadOnly = true;
            // 
            // colDestination
            // 
            this.colDestination.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colDestination, "colDestination");
            this.colDestination.Name = "colDestination";
            this.colDestination.ReadOnly = true;
            // 
            // colSource
            // 
            this.colSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSource, "colSource");
            this.colSource.Name = "colSource";
            this.colSource.ReadOnly = true;
            // 
            // colBorrowDate
            // 
            this.colBorrowDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBorrowDate, "colBorrowDate");
            this.colBorrowDate.Name = "colBorrowDate";
            this.colBorrowDate.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // PageReturnResults
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageReturnResults";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private CustomDataGrid gridResults;
        private DataGridViewTextBoxColumn colProduct;
        private DataGridViewTextBoxColumn colActivation;
        private DataGridViewTextBoxColumn colDestination;
        private DataGridViewTextBoxColumn colSource;
        private DataGridViewTextBoxColumn colBorrowDate;
        private DataGridViewTextBoxColumn colBlank;
    }
}
