/*
 * Shows the borrowed features that can be returned by file in a checkbox grid and lets the user
 * pick exactly one. On activation it fetches the feature list from the action handler, fills the
 * grid and posts NextStepEnableUpdated; each checkbox change posts the same notification. Next is
 * enabled only when a single row is checked. Moving on passes that row's feature to
 * OnCreateReturnByFileContext, which can refuse the step by returning a message.
 */
using System;
using System.Drawing;
using System.Security;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;

using TorvaZa.SolviTo.FTAManager.Presenter;

using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageReturnByFileSelect : PageBaseStepper
    {
        #region Constructor

        public PageReturnByFileSelect(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleReturnByFileSelect; }
        }

        public override Presenter.PageID GetPageID
        {
            get { return PageID.ReturnByFileSelect; }
        }

        #endregion

        public override void PageDidBecomeActive()
        {
            label1.Text = Strings.ReturnByFileSelectDefaultTopLabel;
            label2.Text = Strings.ReturnByFileSelectDefaultBottomLabel;

            List<FeatureInfo> features = actionHandler.OnGetFeatureListOnReturnPage().GetItems();
            PopulateGrid(features);

            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        public void PopulateGrid(List<FeatureInfo> features)
        {
            gridSelect.Rows.Clear();

            // Counts rows added; rowIndex ends holding the index of the last added row, used only
            // when the count is one.
            int numCheckableFeatures = 0;
            int rowIndex = 0;

            foreach (FeatureInfo feature in features)
            {
                // Only FeatureInfoCm items get a row; other items in the list are skipped and
                // never counted.
                FeatureInfoCm featureCm = feature as FeatureInfoCm;
                if (featureCm != null)
                {
                    rowIndex = gridSelect.Rows.Add();

                    DataGridViewRow row = gridSelect.Rows[rowIndex];

                    row.Cells[colProduct.Name].Value = featureCm.ProductName;
                    row.Cells[colActivation.Name].Value = featureCm.FeatureName;
                    row.Cells[colSource.Name].Value = featureCm.SelectedDestination.LocationIdentifier;
                    row.Cells[colDestination.Name].Value = featureCm.Source.LocationIdentifier;
                    DateTime? borrowStart = actionHandler.GetBorrowStart(featureCm);
                    // The borrow start from the handler is shown as returned, while the return
                    // date below is converted to local time first.
                    if (borrowStart.HasValue)
                    {
                        DateTime borrowStartLocal = borrowStart.Value;
                        row.Cells[colBorrowDate.Name].Value = string.Format("{0} {1}", borrowStartLocal.ToShortDateString(), borrowStartLocal.ToShortTimeString());
                    }
                    else
                    {
                        row.Cells[colBorrowDate.Name].Value = Strings.BorrowStartNotAvailable;
                    }

                    if (featureCm.BorrowEndTime != null)
                    {
                        DateTime borrowEnd = (DateTime)feature.BorrowEndTime;
                        borrowEnd = borrowEnd.ToLocalTime();
                        row.Cells[colReturnDate.Name].Value = string.Format("{0} {1}", borrowEnd.ToShortDateString(), borrowEnd.ToShortTimeString());
                    }

                    // The row keeps its feature in Tag so NavigateToNextPageApproved can read it
                    // back from the checked row.
                    row.Tag = feature;

                    ++numCheckableFeatures;
                    rowIndex = row.Index;
                }
            }

            // A lone returnable feature is pre-checked; for example, a list of three items with
            // one FeatureInfoCm yields one row, already checked.
            if (1 == numCheckableFeatures)
            {
                gridSelect.Rows[rowIndex].Cells[colSelect.Name].Value = true;
            }
        }

        public override bool IsNextStepEnabled
        {
            get
            {
                return ValidateSelectedRows();
            }
        }

        public override bool NavigateToNextPageApproved()
        {
            FeatureInfoCm selectedFeature = null;
            // Takes the first checked row only; ValidateSelectedRows is what limits the selection
            // to one.
            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                if ((bool?)row.Cells[colSelect.Name].Value == true)
                {
                    selectedFeature = row.Tag as FeatureInfoCm;
                    break;
                }
            }

            if (selectedFeature != null)
            {
                List<FeatureInfoCm> features = new List<FeatureInfoCm>();
                features.Add(selectedFeature);

                string message = actionHandler.OnCreateReturnByFileContext(features);
                // A non-null message means the context could not be created. The message replaces
                // the top label and the grid is emptied, so IsNextStepEnabled turns false. The
                // notification asks for Next's state to be re-evaluated.
                if (message != null)
                {
                    label1.Text = message;
                    label2.Text = "";
                    gridSelect.Rows.Clear();
                    NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
                    return false;
                }
                return true;
            }
            // No row is checked, so navigation is refused.
            return false;
        }

        private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox edit is otherwise committed only when the cell loses focus; committing
            // now makes CellValueChanged fire on the click itself.
            if (gridSelect.IsCurrentCellDirty)
            {
                gridSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void gridSelect_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when exactly one row is checked, and marks each extra checked row with
        /// an error. Example: rows A, B and C with A and C checked give numSelected 2; C gets the
        /// error text and the result is false.
        /// </summary>
        private bool ValidateSelectedRows()
        {
            int numSelected = 0;
            bool error = false;

            // An empty grid, including the one left after a failed context creation, never enables
            // Next.
            if (gridSelect.RowCount == 0)
            {
                return false;
            }

            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                // Error text is cleared on every pass so a row that was unchecked loses its
                // earlier warning.
                row.ErrorText = "";

                if (row.Cells[colSelect.Name].Value as bool? == true)
                {
                    if (numSelected == 0)
                    {
                        ++numSelected;
                        continue;
                    }

                    ++numSelected;
                    error = true;

                    row.ErrorText = Strings.ReturnByFileSelectMultiple;
                }
            }

            return numSelected == 1 && error == false;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageReturnByFileSelect));
            DataGridViewCellStyle gridCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.gridSelect = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActivation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorrowDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReturnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridSelect, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // gridSelect
            //
            this.gridSelect.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect,
            this.colProduct,
            this.colActivation,
            this.colDestination,
            this.colSource,
            this.colBorrowDate,
            this.colReturnDate,
            this.colNotes,
            this.colBlank});
            gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridCellStyle.BackColor = SystemColors.Window;
            gridCellStyle.Font = new Font("Arial", 9.75F);
            gridCellStyle.ForeColor = Color.Black;
            gridCellStyle.SelectionBackColor = SystemColors.Highlight;
            gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
            gridCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridSelect.DefaultCellStyle = gridCellStyle;
            resources.ApplyResources(this.gridSelect, "gridSelect");
            this.gridSelect.Name = "gridSelect";
            this.gridSelect.CellValueChanged += new DataGridViewCellEventHandler(this.gridSelect_CellValueChanged);
            this.gridSelect.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridSelect_CurrentCellDirtyStateChanged);
            //
            // colSelect
            //
            this.colSelect.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colSelect.Frozen = true;
            resources.ApplyResources(this.colSelect, "colSelect");
            this.colSelect.Name = "colSelect";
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
            // colReturnDate
            //
            this.colReturnDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colReturnDate, "colReturnDate");
            this.colReturnDate.Name = "colReturnDate";
            this.colReturnDate.ReadOnly = true;
            //
            // colNotes
            //
            this.colNotes.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colNotes, "colNotes");
            this.colNotes.Name = "colNotes";
            this.colNotes.ReadOnly = true;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // imageList
            //
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "system.ico");
            this.imageList.Images.SetKeyName(1, "user.ico");
            this.imageList.Images.SetKeyName(2, "globe.ico");
            //
            // PageReturnByFileSelect
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageReturnByFileSelect";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).EndInit();
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private CustomDataGrid gridSelect;
        private Label label2;
        private ImageList imageList;
        private DataGridViewCheckBoxColumn colSelect;
        private DataGridViewTextBoxColumn colProduct;
        private DataGridViewTextBoxColumn colActivation;
        private DataGridViewTextBoxColumn colDestination;
        private DataGridViewTextBoxColumn colSource;
        private DataGridViewTextBoxColumn colBorrowDate;
        private DataGridViewTextBoxColumn colReturnDate;
        private DataGridViewTextBoxColumn colNotes;
        private DataGridViewTextBoxColumn colBlank;
        #endregion
    }
}
