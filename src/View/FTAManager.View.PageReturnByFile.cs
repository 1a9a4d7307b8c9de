/*
 * Three steps of a return-by-file wizard, each a PageBaseStepper that gets its data from an
 * IUserActionHandler and hands its work to it. When a step becomes active, PageDidBecomeActive
 * fills in its labels. On the two grid pages it also adds a single summary row built from the
 * feature returned by OnGetBorrowByFileFeature. Those two pages tie IsNextStepEnabled to the grid
 * holding a row, and they post "NextStepEnableUpdated" after each change to the grid so the flag
 * can be read again. NavigateToNextPageApproved runs the handler's import-and-create call,
 * treating a null or empty string as success and any other string as an error message to show. The
 * receipt page runs its import as soon as it is shown and only reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    ///////////////////////////////////////////////////////////////////////////
    // Return By File
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Import the context and create an update file for the selected feature.
    /// </summary>
    public class PageReturnByFileImportContextCreateUpdate : PageBaseStepper
    {
        public PageReturnByFileImportContextCreateUpdate(PageBase parentPage,
            IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Title for this step in the navigation, taken from the localized Strings resources.
        /// </summary>
        public override String PageNavigationTitle { get { return Strings.NavTitlePageReturnByFileImportContextCreateUpdate; } }

        public override PageID GetPageID { get { return PageID.ReturnByFileImportContextCreateUpdate; } }

        public override void PageDidBecomeActive()
        {
            // clear out the borrow grid for this execution and set the initial labels
            gridBorrow.Rows.Clear();
            // The handler supplies the feature being returned; when it is null, the page shows the
            // error label instead of a row.
            FeatureInfoCm feature = actionHandler.OnGetBorrowByFileFeature();
            label3.Text = Strings.ReturnByFileImportCreateDefaultLabel;
            label2.Text = Strings.ReturnByFileImportCreateDefaultBottomLabel;

            // display the return file item in the grid
            if (feature != null && feature.Source != null && feature.SelectedDestination != null)
            {
                // A row is added only when the feature, its Source and its SelectedDestination are
                // all non-null, because the last two are dereferenced for their
                // LocationIdentifier.
                Int32 index = gridBorrow.Rows.Add();
                DataGridViewRow row = gridBorrow.Rows[index];
                // Cells are indexed by each column's Name, which InitializeComponent sets to the
                // same text as the field name.
                row.Cells[colProduct.Name].Value = feature.ProductName;
                row.Cells[colSerial.Name].Value = feature.SerialNumber;
                row.Cells[colVersion.Name].Value = feature.Version;
                row.Cells[colSource.Name].Value = feature.Source.LocationIdentifier;
                row.Cells[colDestination.Name].Value = feature.SelectedDestination.LocationIdentifier;
            }
            else
            {
                SetErrorDisplay(Strings.ReturnByFileImportCreateErrorLabel);
            }

            // Posted after the grid is rebuilt so that IsNextStepEnabled is read again; otherwise
            // the enabled state from before the grid was cleared could remain.
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        /// <summary>
        /// True only when the grid holds the summary row, so an empty grid after a missing feature
        /// or a failed import blocks moving on.
        /// </summary>
        public override Boolean IsNextStepEnabled { get { return (0 < gridBorrow.Rows.Count); } }

        /// <summary>
        /// Runs the context import and the update-file creation through the handler; the Boolean
        /// result is the approval to advance.
        /// </summary>
        public override Boolean NavigateToNextPageApproved()
        {
            // update the context and then create the update file for the receipt
            String resultError = actionHandler.OnImportContextAndCreateUpdate();
            // A null or empty string from the handler means success; any other text is the error
            // to display.
            if (String.IsNullOrEmpty(resultError))
            {
                // The success message places whatever OnGetTransportFile returns into the
                // ReturnByFileImportSuccessful format string.
                label3.Text = String.Format(Strings.ReturnByFileImportSuccessful, actionHandler.OnGetTransportFile());
                label2.Text = Strings.ReturnByFileImportCreateDefaultBottomLabel;

                return true;
            }

            SetErrorDisplay(resultError);

            return false;
        }

        /// <summary>
        /// Puts the error in the top label, blanks the bottom label and empties the grid, then
        /// posts the notification so that the empty grid disables the next step.
        /// </summary>
        private void SetErrorDisplay(String errorLabel)
        {
            label3.Text = errorLabel;
            label2.Text = "";
            gridBorrow.Rows.Clear();
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer, and
            // only if it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the top label, the grid and the bottom label stacked in rows 0 to 2
        /// of the outer table, plus a button panel; sizes and texts come from this class's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnByFileImportContextCreateUpdate));
            System.Windows.Forms.DataGridViewCellStyle gridBorrowCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.gridBorrow = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBorrow)).BeginInit();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanelOuter
            //
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.gridBorrow, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            resources.ApplyResources(this.gridBorrow, "gridBorrow");
            this.gridBorrow.Name = "gridBorrow";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
            //
            // colProduct
            //
            this.colProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProduct, "colProduct");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            //
            // colSerial
            //
            this.colSerial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSerial, "colSerial");
            this.colSerial.Name = "colSerial";
            this.colSerial.ReadOnly = true;
            //
            // colVersion
            //
            this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colVersion, "colVersion");
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            //
            // colSource
            //
            this.colSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSource, "colSource");
            this.colSource.Name = "colSource";
            this.colSource.ReadOnly = true;
            //
            // colDestination
            //
            resources.ApplyResources(this.colDestination, "colDestination");
            this.colDestination.Name = "colDestination";
            this.colDestination.ReadOnly = true;
            this.colDestination.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // FTAManager.View.PageReturnByFileImportContextCreateUpdate
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Controls.Add(this.tableLayoutPanelButtons);
            this.Name = "PageReturnByFileImportContextCreateUpdate";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBorrow)).EndInit();
            this.tableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds zero or one row, the feature summary; its row count drives IsNextStepEnabled.
        /// </summary>
        private CustomDataGrid gridBorrow;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestination;
        /// <summary>
        /// Filler column set to Fill so it takes up whatever width the auto-sized columns leave.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
        private System.ComponentModel.IContainer components;
    }

    /// <summary>
    /// Show the receipt information successful or not.
    /// </summary>
    public class PageReturnByFileImportReceipt : PageBaseStepper
    {
        public PageReturnByFileImportReceipt(PageBase parentPage,
            IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        public override String PageNavigationTitle { get { return Strings.NavTitlePageReturnByFileImportReceipt; } }

        public override PageID GetPageID { get { return PageID.ReturnByFileImportReceipt; } }

        /// <summary>
        /// Runs the receipt import each time the page becomes active, then shows either the
        /// handler's error text or the two default success labels.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // Called before the import is attempted, so it runs whether or not the import
            // succeeds.
            ClearHistory();

            String resultError = actionHandler.OnImportReturnReceipt();
            // A non-empty string is an error: it goes in label1, and label3 is blanked so no
            // success text remains.
            if (!String.IsNullOrEmpty(resultError))
            {
                label1.Text = resultError;
                label3.Text = "";
            }
            else
            {
                label1.Text = Strings.ReturnByFileImportReceiptDefaultLabel2;
                label3.Text = Strings.ReturnByFileImportReceiptDefaultLabel1;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two labels sit in the outer table, label3 in row 0 above label1 in row 1, next to a
        /// button panel that holds only an empty flow panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnByFileImportReceipt));
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanelOuter.SuspendLayout();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanelOuter
            //
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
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
            this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
            //
            // FTAManager.View.PageReturnByFileImportReceipt
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Controls.Add(this.tableLayoutPanelButtons);
            this.Name = "PageReturnByFileImportReceipt";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            this.tableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;
    }

    /// <summary>
    /// Import the return update and create the receipt file.
    /// </summary>
    public class PageReturnByFileImportUpdateCreateReceipt : PageBaseStepper
    {
        public PageReturnByFileImportUpdateCreateReceipt(PageBase parentPage,
            IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        public override String PageNavigationTitle { get { return Strings.NavTitlePageReturnByFileImportUpdateCreateReceipt; } }

        public override PageID GetPageID { get { return PageID.ReturnByFileImportUpdateCreateReceipt; } }

        /// <summary>
        /// Same setup as the context page, except that the bottom label uses the update-and-receipt
        /// default text.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // clear out the borrow grid for this execution and set the initial labels
            gridBorrow.Rows.Clear();
            FeatureInfoCm feature = actionHandler.OnGetBorrowByFileFeature();
            label3.Text = Strings.ReturnByFileImportCreateDefaultLabel;
            label2.Text = Strings.ReturnByFileImportUpdateCreateReceiptDefaultBottomLabel;

            // display the return file item in the grid
            if (feature != null && feature.Source != null && feature.SelectedDestination != null)
            {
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
                // The error path sets the labels directly; the grid was already cleared above, so
                // IsNextStepEnabled reads false once the notification below is posted.
                label3.Text = Strings.ReturnByFileImportCreateErrorLabel;
                label2.Text = "";
            }

            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        public override Boolean IsNextStepEnabled { get { return (0 < gridBorrow.Rows.Count); } }

        /// <summary>
        /// Imports the return update and creates the receipt file through the handler; a null or
        /// empty result approves the step.
        /// </summary>
        public override Boolean NavigateToNextPageApproved()
        {
            // import the return update and then create the receipt file
            String resultError = actionHandler.OnImportReturnUpdateAndCreateReceipt();
            if (String.IsNullOrEmpty(resultError))
            {
                // On success the grid row is kept and the message names the file returned by
                // OnGetTransportFile.
                label3.Text = String.Format(Strings.ReturnByFileImportSuccessful, actionHandler.OnGetTransportFile());
                label2.Text = Strings.ReturnByFileImportUpdateCreateReceiptDefaultBottomLabel;

                return true;
            }

            // On failure the grid is emptied, which also makes IsNextStepEnabled false.
            SetErrorDisplay(resultError);

            return false;
        }

        /// <summary>
        /// Same error display as on the context page: error text on top, a blank bottom label and
        /// an empty grid, then a notification so the next step is checked again and found disabled.
        /// </summary>
        private void SetErrorDisplay(String errorLabel)
        {
            label3.Text = errorLabel;
            label2.Text = "";
            gridBorrow.Rows.Clear();
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout matches the context page, with label3, gridBorrow and label2 in rows 0 to 2 and
        /// six read-only columns, the last of which fills the leftover width.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReturnByFileImportUpdateCreateReceipt));
            System.Windows.Forms.DataGridViewCellStyle gridBorrowCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.gridBorrow = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBorrow)).BeginInit();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanelOuter
            //
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.gridBorrow, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            resources.ApplyResources(this.gridBorrow, "gridBorrow");
            this.gridBorrow.Name = "gridBorrow";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
            //
            // colProduct
            //
            this.colProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProduct, "colProduct");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            //
            // colSerial
            //
            this.colSerial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSerial, "colSerial");
            this.colSerial.Name = "colSerial";
            this.colSerial.ReadOnly = true;
            //
            // colVersion
            //
            this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colVersion, "colVersion");
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            //
            // colSource
            //
            this.colSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSource, "colSource");
            this.colSource.Name = "colSource";
            this.colSource.ReadOnly = true;
            //
            // colDestination
            //
            resources.ApplyResources(this.colDestination, "colDestination");
            this.colDestination.Name = "colDestination";
            this.colDestination.ReadOnly = true;
            this.colDestination.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // FTAManager.View.PageReturnByFileImportUpdateCreateReceipt
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Controls.Add(this.tableLayoutPanelButtons);
            this.Name = "PageReturnByFileImportUpdateCreateReceipt";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBorrow)).EndInit();
            this.tableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// As on the context page, holds zero or one summary row, and that row decides
        /// IsNextStepEnabled.
        /// </summary>
        private CustomDataGrid gridBorrow;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestination;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
        private System.ComponentModel.IContainer components;
    }
}
