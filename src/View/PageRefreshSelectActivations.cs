/*
 * Shows the activations that can be refreshed as one checkbox row per group of mergeable entries,
 * and passes the checked groups to the action handler when the stepper moves on. Each time the
 * page becomes active, the grid is rebuilt from the handler's refresh list. Importing a transport
 * file merges its entries with the rows already shown, rebuilds the grid and restores earlier
 * checks. Each row's Tag holds its group as a List<RefreshInfo>, which validation, selection and
 * the refresh call all read. Check changes post NextStepEnableUpdated so the stepper re-reads
 * IsNextStepEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageRefreshSelectActivations : PageBaseStepper
    {
        /// <summary>
        /// The parent page cast to StepControl, assigned once in the constructor.
        /// </summary>
        private StepControl stepper;

        public PageRefreshSelectActivations( PageBase parentPage, IUserActionHandler actionHandler ) : base( parentPage, actionHandler )
        {
            InitializeComponent();

            // For now we can only be parented to the stepper...
            this.stepper = this.ParentPage as StepControl;

            // The page cannot work under any other parent, so construction fails with
            // InvalidCastException instead of leaving a null stepper.
            if ( stepper == null )
            {
                throw new InvalidCastException( "Parent of PageRehostSelectActivations must derive from StepControl" );
            }
        }
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRefreshSelect;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.RefreshSelections;
            }
        }
        
        /// <summary>
        /// Overridden top open entry view
        /// </summary>
        public override void PageDidBecomeActive()
        {
            this.labelPrompt.Text = Strings.AllInvalidRefresh;

            this.gridSelect.Rows.Clear();
            // Passing false to PopulateGrid picks the prompt texts for a list that did not come
            // from an import.
            var refreshList = this.actionHandler.OnGetRefreshList(true);
            this.PopulateGrid(refreshList, false);
        }

        public override bool PageDidBecomeInactive()
        {
            // The rows are rebuilt on the next activation, so nothing is kept here; returning true
            // lets the page be left.
            this.gridSelect.Rows.Clear();
            return true;
        }

        /// <summary>
        /// Rebuilds every row from the handler's sorted grouping of the list, fills the display
        /// cells from each group's first entry, and sets the prompt according to whether any row
        /// passed ValidateRow and whether the entries came from an import.
        /// </summary>
        private void PopulateGrid(RefreshList list, bool bFromImport)
        {
            this.gridSelect.Rows.Clear();
            var bHasNothingToRefresh = true;
            var bListHasImported = false;
            var bGroupHasImported = false;

            // Does the list hold imported entries?
            foreach ( var r in list )
            {
                // This flag covers every entry in the list, while bGroupHasImported below only
                // looks at each group's first entry.
                if ( r.RehostInfo.IsImported )
                    bListHasImported = true;
            }
            // get the sorted grouping of RefreshInfo entries that tells us which ones can be merged...
            var sortedCollection = this.actionHandler.OnGetSortedListOfRefreshableItems( list );
            foreach ( var group in sortedCollection )
            {
                var representativeAct = group.FirstOrDefault();
                var rehostInfo = representativeAct.RehostInfo;
                
                if ( rehostInfo.IsImported )
                    bGroupHasImported = true;

                // Make a row
                var rowIndex = this.gridSelect.Rows.Add();
                var row = this.gridSelect.Rows[rowIndex];
                // The whole group is stored so that selection and validation can reach every
                // merged entry later.
                row.Tag = group.ToList();
                row.Cells["colProductName"].Value = rehostInfo.ProductName;
                row.Cells["colSerialNumber"].Value = rehostInfo.SerialNumber;

                var computerName = "";
                
                if ( rehostInfo.IsImported )
                    computerName = rehostInfo.Binding.ComputerName + ": ";

                if ( !(rehostInfo is RehostCm) )
                {
                    row.Cells["colBinding"].Value = computerName + rehostInfo.HostID;
                }
                else
                {
                    row.Cells["colBinding"].Value = computerName + (rehostInfo as RehostCm).Binding.Description;
                }

                // Only entries on the same host as the first entry count. Each zero-quantity entry
                // adds one, so quantities 5, 0 and 0 give 5 + 2 = 7.
                var qty = group.Where(r => r.RehostInfo.HostID == rehostInfo.HostID).Sum(r => r.RehostInfo.Quantity);
                var permOrCommuters = group.Where(r => (r.RehostInfo.HostID == rehostInfo.HostID && r.RehostInfo.Quantity == 0)).Count();
                qty += permOrCommuters;
                if ( qty > 0 )
                    row.Cells["colAvailable"].Value = new IntString( qty );
                else
                    row.Cells["colAvailable"].Value = new IntString( Strings.NotApplicableAbbr );

                // Show rehost expiration date (not necessarily the same as actual assembly expiration date...)
                if ( rehostInfo.Expiration != null )
                {
                    var d = (DateTime)rehostInfo.Expiration;
                    row.Cells["colExpires"].Value = d.ToShortDateString();
                    // TimeSpan.Days truncates toward zero. An expiration 12 hours past gives 0 and
                    // shows the "expires today" note, 3.5 days ahead gives 3, and the days <= 1
                    // branch is reached only when days is exactly 1.
                    var ts = d - DateTime.Now;
                    var days = ts.Days;
                    if ( days < 0 )
                    {
                        row.Cells["colNotes"].Value = Strings.RenewNoteExpired;
                    }
                    else if ( days == 0 )
                    {
                        row.Cells["colNotes"].Value = Strings.RenewNoteExpiresToday;
                    }
                    else if ( days <= 1 )
                    {
                        row.Cells["colNotes"].Value = String.Format( Strings.RenewNoteDay, days.ToString( "0.##" ) );
                    }
                    else
                    {
                        row.Cells["colNotes"].Value = String.Format( Strings.RenewNoteDays, days.ToString( "0.##" ) );
                    }
                }
                else
                {
                    row.Cells["colExpires"].Value = Strings.Permanent;
                }

                // Show new expiration date
                if ( representativeAct.ExpirationDate != null )
                {
                    var d = (DateTime)representativeAct.ExpirationDate;
                    row.Cells["colNewExpiration"].Value = d.ToShortDateString();
                }
                else
                {
                    row.Cells["colNewExpiration"].Value = Strings.Permanent;
                }

                // If the rehost expiration date equals the new expiration date, we're just updating the assembly...
                if ( representativeAct.ExpirationDate == rehostInfo.Expiration )
                {
                    // This replaces any day-count note set above. The nullable comparison also
                    // matches when both dates are null, that is, permanent to permanent.
                    row.Cells["colNotes"].Value = Strings.RenewNewVersion;
                }

                // Don't select by default
                CustomDataGrid.SetCellState( row.Cells["colSelect"], false );

                // If no error, keep at least one selectable...
                if ( this.ValidateRow( row ) )
                {
                    // ValidateRow returns true for every row that is shown as refreshable, whether
                    // or not it found an error, so an error row alone also clears this flag.
                    bHasNothingToRefresh = false;
                }
            }

            // If nothing to refresh
            if ( bHasNothingToRefresh )
            {
                // With no refreshable row, the import-specific hint depends first on whether the
                // list held imported entries and then on whether the call came from an import.
                if ( bListHasImported )
                {
                    this.labelPrompt.Text = Strings.AllInvalidRefresh + "\r\n\r\n" + Strings.NoRefreshableFromImport;
                }
                else if ( bFromImport )
                {
                    this.labelPrompt.Text = Strings.AllInvalidRefresh + "\r\n\r\n" + Strings.NoRefreshInfoInImport;
                }
                else
                {
                    this.labelPrompt.Text = Strings.AllInvalidRefresh;
                }
            }
            else
            {
                // With refreshable rows, a non-import list gets the standard prompt alone. An
                // import adds a note that depends on whether a group's first entry, or only some
                // other entry, was imported.
                if ( !bFromImport )
                {
                    this.labelPrompt.Text = String.Format( Strings.StandardRefresh, this.NextPageNavigationTitle );
                }
                else if ( bGroupHasImported )
                {
                    this.labelPrompt.Text = String.Format( Strings.StandardRefresh, this.NextPageNavigationTitle ) + "\r\n\r\n" +
                                            Strings.RefreshInfoImported;
                }
                else if ( bListHasImported )
                {
                    this.labelPrompt.Text = String.Format( Strings.StandardRefresh, this.NextPageNavigationTitle ) + "\r\n\r\n" +
                                            Strings.NoRefreshableFromImport;
                }
                else
                {
                    this.labelPrompt.Text = String.Format( Strings.StandardRefresh, this.NextPageNavigationTitle ) + "\r\n\r\n" +
                                            Strings.NoRefreshInfoInImport;
                }
            }
        }

        #region Page Push/Pop
        /// <summary>
        /// Pure virtuals that must be overridden to do paging
        /// </summary>
        public override bool IsNextStepEnabled
        {
            // A row counts only when it is checked and carries no ErrorText, so rows marked by
            // ValidateRow never enable the step even when checked.
            get
            {
                // Cannot pass if the grid is empty!
                if ( this.gridSelect.Rows.Count < 1 )
                    return false;

                // At least one row is selected (without errors)...
                foreach ( DataGridViewRow row in this.gridSelect.Rows )
                {
                    var selected = row.Cells["colSelect"].Value as bool?;
                    if ( selected == true && String.IsNullOrEmpty( row.ErrorText ) ) return true;
                }

                return false;
            }
        }

        public override bool NavigateToNextPageApproved()
        {
            RefreshResult result = null;
            // Every entry of each checked group is sent, not just the entry shown in the row.
            var items = this.GetSelectedRefreshItemsFromGrid( this.gridSelect );
            if ( items.Any() )
            {
                result = this.actionHandler.OnRefresh( items );
            }

            // Clear if -not- in the middle of an import
            if ( result.Code == RefreshResultCode.Success )
            {
                // Rows are kept unless the result is Success, so a failed refresh leaves the
                // selection on screen.
                this.gridSelect.Rows.Clear();
            }

            // Only FailButContinue makes this return false.
            return result.Code != RefreshResultCode.FailButContinue;
        }
        #endregion

        /// <summary>
        /// Flattens the groups of the checked rows into one list. Rows whose Tag is not a
        /// List&lt;RefreshInfo&gt; are skipped.
        /// </summary>
        private RefreshList GetSelectedRefreshItemsFromGrid( DataGridView grid )
        {
            var items = new RefreshList();
            foreach ( DataGridViewRow row in grid.Rows )
            {
                var cell = row.Cells["colSelect"];
                var selected = (bool?)cell.Value;
                if ( selected == true )
                {
                    var refreshInfo = row.Tag as List<RefreshInfo>;
                    if ( refreshInfo != null )
                    {
                        foreach ( var r in refreshInfo )
                        {
                            items.Add( r );
                        }
                    }
                }
            }
            return items;
        }

        private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox cell normally commits only when it loses focus. Committing here raises
            // CellValueChanged straight away, so the next-step state follows each click.
            var row = this.gridSelect.CurrentRow;
            if ( row == null )
            {
                return;
            }

            var b = row.Cells["colSelect"].Value as bool?;
            if (b == true)
            {
                // Validation runs only when the box is checked; ValidateRow then also posts the
                // enable notification.
                this.ValidateRow( row);
            }
            this.gridSelect.CommitEdit( DataGridViewDataErrorContexts.Commit );
        }

        private bool ValidateRow( DataGridViewRow rowToValidate )
        {
            // The error is cleared first, so a row rechecked after its entry changes is judged
            // afresh.
            rowToValidate.ErrorText = string.Empty;

            var refreshInfo = (rowToValidate.Tag as List<RefreshInfo>).FirstOrDefault();

            // A group whose first entry is null or not meant for display on refresh is treated as
            // not refreshable.
            if ( refreshInfo == null || !refreshInfo.DisplayOnRefreshable )
            {
                return false;
            }

            // see if there's a basic error...
            if ( !string.IsNullOrEmpty( refreshInfo.RehostInfo.Error ) )
            {
                // Error rows show the error in their notes, blank both dates and are deemphasized.
                // IsNextStepEnabled rejects them by their ErrorText.
                rowToValidate.ErrorText = refreshInfo.RehostInfo.Error;
                CustomDataGrid.SetRowState( rowToValidate, CustomDataGrid.RowState.Deemphasized );
                CustomDataGrid.SetCellState( rowToValidate.Cells["colSelect"], true );
                rowToValidate.Cells["colNotes"].Value = refreshInfo.RehostInfo.Error;
                rowToValidate.Cells["colExpires"].Value = "";
                rowToValidate.Cells["colNewExpiration"].Value = "";
            }

            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");

            return true;
        }

        private void gridSelect_CellValueChanged( object sender, DataGridViewCellEventArgs e )
        {
            try
            {
                // No notification is posted while there is no current row. Any exception is
                // swallowed so a grid event cannot escape the handler.
                if ( this.gridSelect.CurrentRow == null )
                {
                    return;
                }

                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            }
            catch
            {
                /*Do nothing*/
            }
        }

        private void QuantityToRehost_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ( !Char.IsControl( e.KeyChar ) && !Char.IsDigit( e.KeyChar ) )
            {
                e.Handled = true;
            }
        }

        private void buttonImport_Click( object sender, EventArgs e )
        {
            // Only one XML file can be chosen. A cancelled dialog or a null import result leaves
            // the grid untouched.
            using var openFileDialog = new OpenFileDialog();

            openFileDialog.Multiselect = false;
            openFileDialog.FileName = Strings.DefaultTransportFileName;
            openFileDialog.InitialDirectory = this.actionHandler.GetDefaultDataFileLocation();
            openFileDialog.DefaultExt = "xml";
            openFileDialog.Filter = $@"{Strings.XmlFiles} (*.xml)|*.xml";
            openFileDialog.AddExtension = true;

            if ( openFileDialog.ShowDialog( this ) != System.Windows.Forms.DialogResult.OK )
            {
                return;
            }
            
            var refreshData = this.actionHandler.OnImportRefreshData( this, openFileDialog.FileName );

            if ( refreshData == null )
            {
                return;
            }

            var refreshDataSpecificRefreshList = refreshData.RefreshItems;
            
            // Detached while the grid is rebuilt and checks are restored, so those cell writes
            // post no notifications of their own.
            this.gridSelect.CellValueChanged -= this.gridSelect_CellValueChanged;

            var currentRefreshList = new RefreshList();
            var previouslySelectedRefreshList = new RefreshList();
            foreach ( DataGridViewRow row in this.gridSelect.Rows )
            {
                
                // The current rows' groups are gathered so the rebuilt grid shows both the old
                // entries and the imported ones, and checked groups are recorded to be restored
                // afterwards.
                if ( row.Tag is List<RefreshInfo> refreshInfo )
                {
                    currentRefreshList.Add( refreshInfo );

                    if ( true == (bool?) row.Cells["colSelect"].Value )
                        previouslySelectedRefreshList.Add( refreshInfo );
                }
            }
            foreach ( var r in refreshDataSpecificRefreshList )
            {
                currentRefreshList.Add( r );
            }

            // Passing true selects the import wording for the prompt.
            this.PopulateGrid( currentRefreshList, true );
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            // Reapply selection
            foreach ( DataGridViewRow row in this.gridSelect.Rows )
            {
                if ( row.Tag is List<RefreshInfo> refreshInfo )
                {
                    foreach ( var r in previouslySelectedRefreshList )
                    {
                        // Regrouping can change which rows exist, so a row is re-checked when its
                        // first entry equals one of the previously selected entries.
                        if ( refreshInfo.FirstOrDefault() == r )
                        {
                            row.Cells["colSelect"].Value = true;
                            break;
                        }
                    }
                }
            }

            this.gridSelect.CellValueChanged += this.gridSelect_CellValueChanged;

            // After its entries have been merged into the grid, the transport's refresh list and
            // bindings are emptied and the transport is written back.
            var transport = refreshData.Transport;
            transport.RefreshList.Clear();
            transport.Bindings.Clear();
            transport.Write();
        }
    }
}
