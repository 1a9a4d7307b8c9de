using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Borrow By File page - Select Activation Page
    /// </summary>
    public partial class PageBorrowByFileSelect : PageBaseStepper
    {

        public PageBorrowByFileSelect(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler) 
        {
            InitializeComponent();
        }


        #region Page Status

        /// <summary>
        /// Gets name to display in History View
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleBorrowByFileSelect;
            }
        }

        /// <summary>
        /// Gets the associated page Id.
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.BorrowByFileSelect;
            }
        }
        #endregion


        /// <summary>
        /// Called when the page becomes active
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // These bindings decide the top label and also become every row's destination list, so
            // they are read before the grid is filled.
            var bindings = actionHandler.OnReadDataFile(true);
            if (!bindings.CmByBindingEnumerator.Any())
            {
                label1.Text = Strings.BorrowByFileNoBindings;
            }
            else
            {
                label1.Text = Strings.BorrowByFileSelectActivationsDefaultLabel;
            }

            List<FeatureInfoCm> activationsToBorrow = actionHandler.OnGetBorrowableFeatures();
            PopulateGrid(activationsToBorrow, bindings);

            // This must follow PopulateGrid because it reads the ErrorText that
            // SetDestinationComboBox sets. It can untick the row that PopulateGrid ticked
            // automatically.
            ValidateRows();
        }

        /// <summary>
        /// Populate the Source grid
        /// </summary>
        private void PopulateGrid(List<FeatureInfoCm> activationsToBorrow, BindingCollection bindingsForDestinations)
        {
            // Clearing first keeps rows from being duplicated when the page is entered again.
            gridSelect.Rows.Clear();
            int rowindex;

            int count = 0;
            int index = 0;
            
            // This is null when there are no bindings. The host ID then stays empty and every
            // feature's SelectedDestination is set to null.
            BindingInfo firstBinding = bindingsForDestinations.CmByBindingEnumerator.FirstOrDefault();

            // Remove any activations whose host ID is the same as the host ID for which we are importing read file
            string destinationHostID = "";
            if (firstBinding != null)
            {
                if (firstBinding.AsCodeMeter != null)
                    destinationHostID = firstBinding.AsCodeMeter.HostID;
            }
            // A feature with no CodeMeter source compares as an empty host ID. It is dropped only
            // when the first binding also has none, for example when there are no bindings.
            foreach (FeatureInfoCm feature in activationsToBorrow)
            {
                string sourceHostID = "";
                if (feature.Source != null)
                {
                    if (feature.Source.AsCodeMeter != null)
                        sourceHostID = feature.Source.AsCodeMeter.HostID;
                }
                if (!sourceHostID.Equals(destinationHostID))  // compare host id
                {
                    //
                    // Populate the drop box
                    //
                    feature.TransferDestinations = bindingsForDestinations;
                    feature.SelectedDestination = firstBinding;     // by default we select the first binding


                    rowindex = gridSelect.Rows.Add();
                    DataGridViewRow row = gridSelect.Rows[rowindex];
                    row.Tag = feature;
                    row.Cells["colProduct"].Value = feature.ProductName;
                    row.Cells["colActivation"].Value = feature.FeatureName;
                    row.Cells["colVersion"].Value = feature.Version;
                    row.Cells["colTotal"].Value = feature.AvailableCount;
                    row.Cells["colSource"].Value = (feature.Source != null) ? feature.Source.LocationIdentifier : string.Empty;
                    row.Cells["colInUse"].Value = feature.TotalUseCount;
                    row.Cells["colExpires"].Value = feature.ExpiryDate;

                    SetDestinationComboBox(row, feature);

                    // A non-borrowable row is deemphasized but left writable, and it is not
                    // counted toward the automatic selection.
                    if (!feature.IsBorrowable)
                    {
                        CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                        row.ReadOnly = false;               // Force read/write, so we can change the checkbox state to unchecked
                        row.Cells["colSelect"].Value = false;

                        // Do NOT disable the ComboBox:
                        // If we do, the control will revert to displaying the first element in the DataSource,
                        // which might not be the correct destination.
                        // Refer to OnSetBorrows() for more details.
                    }
                    else
                    {
                        row.Cells["colSelect"].Value = false;
                        CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Normal);

                        count++;
                        index = rowindex;
                    }
                }

            }
            // The only borrowable row is pre-ticked. With three rows of which one is borrowable,
            // that row is ticked; with two borrowable rows, none is ticked.
            if (count == 1)
            {
                gridSelect.Rows[index].Cells["colSelect"].Value = true;
            }
        }


        private void SetDestinationComboBox(DataGridViewRow row, FeatureInfoCm feature)
        {
            // A null feature leaves an empty collection. The Count check below then short-circuits
            // before feature is dereferenced. A null TransferDestinations leaves the cell
            // untouched.
            DataGridViewComboBoxCell destinationCombo = (DataGridViewComboBoxCell)row.Cells["colDestination"];
            BindingCollection destinations = new BindingCollection();
            if (feature != null)
                destinations = feature.TransferDestinations;
            if (destinations != null)
            {
                // The list is taken once, so the count, indexing and DataSource all see the same
                // snapshot.
                List<BindingInfo> items = destinations.CmByBindingEnumerator.ToList();  // do NOT use Count on an enumerator

                // Set the DataSource to list the contents of the destinations
                if (items.Count == 0 || !feature.IsBorrowable)
                {
                    List<string> itemList = new List<string>();

                    // No destinations takes priority over the non-borrowable case. The ErrorText
                    // set here is what later makes ValidateRows lock the row.
                    if (items.Count == 0)
                    {
                        // Indicate the destination is invalid
                        itemList.Add(Strings.NoValidDestination);

                        // Mark the row as having an error
                        row.ErrorText = Strings.BorrowByFileNoBindings;
                    }
                    else
                    {
                        itemList.Add(Strings.AlreadyBorrowed);
                    }

                    // The cell value must equal the single placeholder string so that it is
                    // displayed. DisplayStyle Nothing hides the drop-down arrow.
                    destinationCombo.DataSource = itemList;
                    row.Cells["colDestination"].Value = itemList[0];
                    destinationCombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    destinationCombo.ReadOnly = true;
                }
                else
                {
                    // Combo box with items to display
                    destinationCombo.DataSource = items;
                    // items[0] is the same first binding that PopulateGrid stored as
                    // SelectedDestination, so the displayed and stored defaults match.
                    row.Cells["colDestination"].Value = items[0].LocationIdentifier;
                    destinationCombo.ValueMember = "LocationIdentifier";
                    destinationCombo.DisplayMember = "LocationIdentifier";
                    // With a single destination there is nothing to choose, so the combo is
                    // locked.
                    if (items.Count <= 1)
                    {
                        destinationCombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        destinationCombo.ReadOnly = true;
                    }
                    else
                    {
                        destinationCombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                    }
                }
            }
        }


        /// <summary>
        /// This property tells parent if the Next step is enabled
        /// </summary>
        public override bool IsNextStepEnabled
        {
            get
            {
                // This is recalculated on every query and, as a side effect, refreshes the
                // multiple-selection error text on each row.
                return ValidateSelectedRows();
            }
        }

        /// <summary>
        /// This method handles the page navigation request from the control panel
        /// </summary>
        /// <returns>true if it's OK to go to next page</returns>
        public override bool NavigateToNextPageApproved()
        {
            // Grab the selected activation
            FeatureInfoCm activationToBorrow = null;
            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                // A null cell value counts as unticked. The first ticked row with a FeatureInfoCm
                // tag wins.
                if ((bool?)row.Cells["colSelect"].Value == true)
                {
                    activationToBorrow = row.Tag as FeatureInfoCm;
                    if (activationToBorrow != null)
                        break;
                }
            }

            // The list always holds exactly one entry, which is null when nothing was selected.
            // OnSetBorrows is still called in that case, and the method then returns false.
            List<FeatureInfo> activationsToBorrow = new List<FeatureInfo>(); // just 1
            activationsToBorrow.Add(activationToBorrow);

            actionHandler.OnSetBorrows(this, activationsToBorrow);
            return activationToBorrow != null;
        }

        /// <summary>
        /// The grid's SelectionChanged event also arrives here with the grid as sender and returns
        /// at the null check. Only the destination combo's SelectionChangeCommitted gets past it.
        /// </summary>
        private void gridSelect_SelectionChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl combo = sender as DataGridViewComboBoxEditingControl;
            if (combo == null)
                return;

            // Grab the selected row
            DataGridViewRow row = gridSelect.Rows[combo.EditingControlRowIndex];
            if (row == null)
                return;

            // Ensure the check box above the combo is also ticked
            row.Cells["colSelect"].Value = true;


            // Hold onto the actual destination selected.
            // This fixes a potential issue where the actual BindingInfo can not be retrieved
            // because the current CellValue is not parseable or is localized incorrectly
            FeatureInfo feature = (FeatureInfo)row.Tag;
            // Only CodeMeter features have their SelectedDestination updated. The lookup by
            // displayed LocationIdentifier below sets the final value.
            if (feature.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter)
            {
                FeatureInfoCm featureCm = (FeatureInfoCm)feature;

                var biEnumCm = featureCm.TransferDestinations.CodeMeterEnumerator;
                List<BindingInfo> cmList = biEnumCm.ToList<BindingInfo>();
                featureCm.SelectedDestination = cmList[combo.SelectedIndex];

                featureCm.SelectedDestination = BindingCollection.Find(featureCm.TransferDestinations.CodeMeterEnumerator, b => b.LocationIdentifier.Equals(combo.EditingControlFormattedValue));
            }
        }

        private void gridSelect_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            string columnName = dataGridView.CurrentCell.OwningColumn.Name;

            //
            // Only select the row whose combo box is invoked
            //
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                // The editing control is reused across cells, so the handler is removed first and
                // added back only for the destination column.
                DataGridViewComboBoxEditingControl comboBox = e.Control as DataGridViewComboBoxEditingControl;

                // Remove an existing event-handler, if present, to avoid 
                // adding multiple handlers when the editing control is reused.
                comboBox.SelectionChangeCommitted -= new EventHandler(gridSelect_SelectionChanged);

                // Add the event handler to the combo box events...
                if (columnName == "colDestination")
                {
                    comboBox.SelectionChangeCommitted += new EventHandler(gridSelect_SelectionChanged);
                }

                // disable row highlight when combobox is invoked
                e.CellStyle.BackColor = gridSelect.DefaultCellStyle.BackColor;
            }
        }

        private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Let the DataGridView  know when an editable value actually changes to commit the value to the cell
            // http://www.codeproject.com/Articles/29352/Proper-use-of-the-DataGridViewComboBoxCell
            if (gridSelect.IsCurrentCellDirty)
            {
                // Committing at once makes a checkbox or combo change raise CellValueChanged
                // immediately instead of when the cell loses focus.
                gridSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void gridSelect_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The notification is posted for a change in any column. Only column 0, the select
                // checkbox, triggers revalidation. Any exception is discarded, including during
                // programmatic filling.
                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
                if (e.ColumnIndex != colSelect.Index)
                    return;

                ValidateSelectedRows();
            }
            catch
            {
            }
        }

        private void buttonFindActivations_Click(object sender, EventArgs e)
        {
            // Go to the Find Available Activations page.
            actionHandler.OnNavigationRequest(PageID.FindAvailableActivations);
        }

        /// <summary>
        /// Return whether exactly one activation is selected.
        /// </summary>
        bool ValidateSelectedRows()
        {
            // Only the multiple-selection error is cleared here, so a no-destination error stays.
            // With rows 1, 3 and 4 ticked, rows 3 and 4 are flagged and the result is false.
            bool foundFirst = false;
            bool foundSecond = false;

            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                // Clear any error state
                if (row.ErrorText.Equals(Strings.BorrowByFileSelectMultiple))
                {
                    row.ErrorText = "";
                }

                // A cell holding no bool, such as null, counts as unticked.
                if (row.Cells["colSelect"].Value is bool && ((bool)row.Cells["colSelect"].Value))
                {
                    if (!foundFirst)
                    {
                        foundFirst = true;
                    }
                    else
                    {
                        // Second activation selected
                        foundSecond = true;

                        row.ErrorText = Strings.BorrowByFileSelectMultiple;
                    }
                }
            }

            // Disable button if more than one source is selected
            return foundFirst && !foundSecond;
        }

        /// <summary>
        /// As the rows are populated for the first time, inspect the feature details
        /// and disable any row that is not borrowable because it is at maximum usage.
        /// </summary>
        void ValidateRows()
        {
            // A row with an error is unticked and made read-only. A CodeMeter row whose
            // TotalUseCount equals its AvailableCount, for example 5 of 5, is deemphasized and
            // also made read-only.
            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                // Disable the select as the combo is not valid
                if (!string.IsNullOrEmpty(row.ErrorText))
                {
                    // Disable the row
                    row.Cells["colSelect"].Value = false;
                    row.ReadOnly = true;
                }
                else
                {
                    FeatureInfo feature = row.Tag as FeatureInfo;

                    // Specific to CodeMeter, and CodeMeter alone
                    if (feature != null
                            && feature.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter
                            && feature.TotalUseCount == feature.AvailableCount)
                    {
                        CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);

                        // Disable the row
                        row.ReadOnly = true;    // stop interaction
                        row.Cells["colSelect"].Value = false;


                        // Do NOT disable the ComboBox:
                        // If we do, the control will revert to displaying the first element in the DataSource,
                        // which might not be the correct destination.
                        // Refer to OnSetBorrows() for more details.
                    }
                }
            }
        }
    }
}
