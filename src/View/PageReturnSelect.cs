/*
 * Lets the user tick borrowed features to return and starts the return when the wizard moves on.
 * Rows are filled by SetBorrowedFeatures, and each row keeps its FeatureInfo in Tag so checked
 * rows can be mapped back to features. A row shows a borrower icon, names, locations and borrow
 * and return times. Cm features whose borrow start cannot be found are marked and locked. Checkbox
 * edits are committed at once and announced through the notification center, so the next-step
 * state can follow each click. On approval the checked features are passed to the action handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageReturnSelect : PageBaseStepper
    {
        public PageReturnSelect(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Exposes the selection grid control itself, so outside code can read or change its rows
        /// directly.
        /// </summary>
        public DataGridView DataGridActivations
        {
            get { return this.gridSelect; }
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleReturnSelect;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.ReturnSelect;
            }
        }

        /// <summary>
        /// Activation only asks the handler for a binding refresh; this method does not add rows
        /// itself, since rows come from SetBorrowedFeatures.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            this.actionHandler.OnBindingRefreshRequest();
        }

        /// <summary>
        /// True as soon as any row's colSelect cell holds true; an empty grid, or rows whose cell
        /// is null or not a bool (the as-cast gives null), yield false.
        /// </summary>
        public override bool IsNextStepEnabled
        {
            get
            {
                if (this.gridSelect.Rows.Count < 1)
                {
                    return false;
                }

                foreach (DataGridViewRow row in this.gridSelect.Rows)
                {
                    bool? value = row.Cells["colSelect"].Value as bool?;
                    if (value == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gathers the features of checked rows whose Tag holds a FeatureInfo and calls
        /// OnFeatureReturnRequested only if at least one was found, returning that same condition
        /// so navigation is refused when nothing is picked. Example: three rows, two checked, one
        /// of those without a FeatureInfo tag, so one feature is passed and the result is true.
        /// </summary>
        public override bool NavigateToNextPageApproved()
        {
            List<FeatureInfo> featuresToBeReturned = new List<FeatureInfo>();
            foreach (DataGridViewRow row in this.gridSelect.Rows)
            {
                bool? isSelected = (bool?)row.Cells["colSelect"].Value;
                if (isSelected == true && row.Tag is FeatureInfo feature)
                {
                    featuresToBeReturned.Add(feature);
                }
            }

            if (featuresToBeReturned.Count > 0)
            {
                actionHandler.OnFeatureReturnRequested(featuresToBeReturned);
            }

            return featuresToBeReturned.Count > 0;
        }

        /// <summary>
        /// Replaces every existing row with one row per feature in list order; storing the feature
        /// in Tag is what NavigateToNextPageApproved relies on.
        /// </summary>
        public void SetBorrowedFeatures(List<FeatureInfo> features)
        {
            this.gridSelect.Rows.Clear();
            foreach (FeatureInfo feature in features)
            {
                int index = this.gridSelect.Rows.Add();
                DataGridViewRow row = this.gridSelect.Rows[index];

                int imageIndex = -1;
                // The indexes match the image keys set in InitializeComponent: 0 is system.ico, 1
                // user.ico, 2 globe.ico. Any other context keeps -1 and leaves the icon cell
                // empty.
                switch (feature.BorrowContext)
                {
                    case BorrowContext.NodeLocked:
                        imageIndex = 2;
                        break;
                    case BorrowContext.User:
                        imageIndex = 1;
                        break;
                    case BorrowContext.System:
                        imageIndex = 0;
                        break;
                }
                if (imageIndex >= 0)
                {
                    row.Cells["colBorrowerIcon"].Value = imageList.Images[imageIndex];
                }
                row.Cells["colProduct"].Value = feature.ProductName;
                row.Cells["colActivation"].Value = feature.FeatureName;
                row.Cells["colSource"].Value = GetSourceDisplay(feature);
                row.Cells["colDestination"].Value = GetDestinationDisplay(feature);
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
                        // With no borrow start available, the row gets a placeholder date, a note,
                        // error text and de-emphasis, and is made read-only so its checkbox cannot
                        // be ticked and it cannot be selected for return.
                        row.Cells["colBorrowDate"].Value = Strings.BorrowStartNotAvailable;
                        row.Cells["colNotes"].Value = Strings.FailedToFindBorrowStart;
                        row.ErrorText = Strings.FailedToFindBorrowStart;
                        CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                        row.ReadOnly = true;
                    }
                }
                // Only the end time goes through ToLocalTime before formatting, while start times
                // are shown as stored; with no end time the return date cell stays empty.
                if (feature.BorrowEndTime.HasValue)
                {
                    DateTime borrowDateTime = feature.BorrowEndTime.Value;
                    borrowDateTime = borrowDateTime.ToLocalTime();
                    row.Cells["colReturnDate"].Value = string.Format("{0} {1}", 
                        borrowDateTime.ToShortDateString(), borrowDateTime.ToShortTimeString());
                }
                row.Tag = feature;
            }
        }

        /// <summary>
        /// For Cm technology, shows SelectedDestination's location identifier when the feature is a
        /// FeatureInfoCm with that value set, otherwise an empty string; other technologies get the
        /// not-applicable abbreviation.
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
        /// Mirrors GetSourceDisplay but reads the Cm Source location; empty when Source is missing,
        /// not-applicable for other technologies.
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

        /// <summary>
        /// A checkbox toggle otherwise stays a pending edit until the cell leaves edit mode;
        /// committing as soon as the cell turns dirty makes CellValueChanged fire right after each
        /// click.
        /// </summary>
        private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.gridSelect.IsCurrentCellDirty)
            {
                this.gridSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Announces the change under the NextStepEnableUpdated name; any exception thrown while
        /// posting is discarded here and does not leave the grid event.
        /// </summary>
        private void gridSelect_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            }
            catch
            {
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The designer container, which owns the image list, is disposed only on explicit
        /// disposal, before the base page releases its own resources.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnSelect));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.gridSelect = new CustomDataGrid();
            this.label2 = new Label();
            this.imageList = new ImageList(this.components);
            this.colSelect = new DataGridViewCheckBoxColumn();
            this.colBorrowerIcon = new DataGridViewImageColumn();
            this.colProduct = new DataGridViewTextBoxColumn();
            this.colActivation = new DataGridViewTextBoxColumn();
            this.colDestination = new DataGridViewTextBoxColumn();
            this.colSource = new DataGridViewTextBoxColumn();
            this.colBorrowDate = new DataGridViewTextBoxColumn();
            this.colReturnDate = new DataGridViewTextBoxColumn();
            this.colNotes = new DataGridViewTextBoxColumn();
            this.colBlank = new DataGridViewTextBoxColumn();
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
            this.gridSelect.Columns.AddRange(new DataGridViewColumn[] {
            this.colSelect,
            this.colBorrowerIcon,
            this.colProduct,
            this.colActivation,
            this.colDestination,
            this.colSource,
            this.colBorrowDate,
            this.colReturnDate,
            this.colNotes,
            this.colBlank});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.gridSelect.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.gridSelect, "gridSelect");
            this.gridSelect.Name = "gridSelect";
            this.gridSelect.CellValueChanged += new DataGridViewCellEventHandler(this.gridSelect_CellValueChanged);
            this.gridSelect.CurrentCellDirtyStateChanged += new EventHandler(this.gridSelect_CurrentCellDirtyStateChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "system.ico");
            this.imageList.Images.SetKeyName(1, "user.ico");
            this.imageList.Images.SetKeyName(2, "globe.ico");
            // 
            // colSelect
            // 
            this.colSelect.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colSelect.Frozen = true;
            resources.ApplyResources(this.colSelect, "colSelect");
            this.colSelect.Name = "colSelect";
            // 
            // colBorrowerIcon
            // 
            this.colBorrowerIcon.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBorrowerIcon, "colBorrowerIcon");
            this.colBorrowerIcon.Name = "colBorrowerIcon";
            this.colBorrowerIcon.ReadOnly = true;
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
            // PageReturnSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageReturnSelect";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private CustomDataGrid gridSelect;
        private Label label2;
        private ImageList imageList;
        private DataGridViewCheckBoxColumn colSelect;
        private DataGridViewImageColumn colBorrowerIcon;
        private DataGridViewTextBoxColumn colProduct;
        private DataGridViewTextBoxColumn colActivation;
        private DataGridViewTextBoxColumn colDestination;
        private DataGridViewTextBoxColumn colSource;
        private DataGridViewTextBoxColumn colBorrowDate;
        private DataGridViewTextBoxColumn colReturnDate;
        private DataGridViewTextBoxColumn colNotes;
        private DataGridViewTextBoxColumn colBlank;
    }
}
