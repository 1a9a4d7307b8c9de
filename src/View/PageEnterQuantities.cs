/*
 * Runs one step of a stepper page: it lists the activation requests from the action handler in a
 * grid, one row per request, and keeps each request object in its row's Tag. PageDidBecomeActive
 * builds the rows and asks for a binding refresh. The "BindingsUpdated" notification then lands in
 * OnBindingsRefreshed, which calls SetBinding on every row, and SetBinding chains into
 * SetDestinationWithDefault. Destination defaults come from the action handler, using a drive list
 * that a BackgroundWorker rebuilds at construction and on every "DeviceChange" notification.
 * ValidateRow writes each row's ErrorText, IsNextStepEnabled reads it back, and each pass posts
 * "NextStepEnableUpdated" so listeners re-query it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageEnterQuantities : PageBaseStepper
    {
        /// <summary>
        /// Local bindings from the latest "BindingsUpdated" notification. It is null until the
        /// first one arrives, and while null GetHostIDFromCellText returns empty, so no row can
        /// resolve a typed binding yet.
        /// </summary>
        private BindingCollection bindings;
        /// <summary>
        /// Imported bindings from the same notification; SetBinding consults them only when the
        /// local collection yields no binding.
        /// </summary>
        private BindingCollection importedBindings;
        /// <summary>
        /// Starts with only the local-computer entry, so GetDefaultDestination has a list before
        /// the first background scan completes; each completed scan replaces the whole list.
        /// </summary>
        private IList<BindingDestination> allAvailableDrives = new List<BindingDestination> { CreateForLocalComputer() };

        /// <summary>
        /// Observers and worker handlers are attached before the first scan starts, so neither the
        /// first refresh nor the first drive result is missed.
        /// </summary>
        public PageEnterQuantities(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
        {
            InitializeComponent();
            NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
            NotificationCenter.AddObserver(OnDeviceChange, "DeviceChange");

            // Both handlers must be attached before RunWorkerAsync below, otherwise the first
            // scan's result would be dropped.
            driveDestinationWorker.DoWork += driveDestinationWorker_DoWork;
            driveDestinationWorker.RunWorkerCompleted += driveDestinationWorker_RunWorkerCompleted;
            driveDestinationWorker.RunWorkerAsync();
        }

        private void OnDeviceChange(object sender, NotificationEventArgs args)
        {
            // RunWorkerAsync throws while the worker is busy, so a device change that arrives
            // mid-scan is skipped rather than queued, and the running scan's result is kept.
            if (!driveDestinationWorker.IsBusy) driveDestinationWorker.RunWorkerAsync();
        }

        #region PageBase

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetNewActStep3; }
        }

        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationStep3; }
        }

        /// <summary>
        /// Rebuilds the grid from scratch each time the page is shown. A request whose query
        /// failed, or which has no activations left, gets quantity "0", error text, a disabled row
        /// and numberRequest 0. Any other request gets a browse cell and quantity "1". For example,
        /// numberAvail 3 gives "1", while numberAvail 0 gives "0" with
        /// QuerySaysNoActivationsRemaining.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            this.dataGridActivationRequests.Rows.Clear();
            actionHandler.OnBindingRefreshRequest(); //before creating new rows, start a refresh so that its there when associating ActRequests with bindings

            foreach (var ar in actionHandler.OnGetActivationRequestList())
            {
                var rowIndex = dataGridActivationRequests.Rows.Add();
                var row = dataGridActivationRequests.Rows[rowIndex];
                // Every handler below recovers the request through row.Tag as ActRequest, so a row
                // added without this Tag is ignored or logged by them.
                row.Tag = ar;

                if (ar.success != eActReqSuccess.Succeeded)
                {
                    row.Cells["colQtyToDownload"].Value = "0";
                    row.ErrorText = ar.queryErrorMessage;
                    CustomDataGrid.DisableRow(row);
                    ar.numberRequest = 0;
                }
                else if (ar.numberAvail <= 0)
                {
                    // We get Activations Remaining from the server. If the number is 0, the Activation is not valid
                    // and we should prevent the user from selecting it.
                    row.Cells["colQtyToDownload"].Value = "0";
                    row.ErrorText = Strings.QuerySaysNoActivationsRemaining;
                    CustomDataGrid.DisableRow(row);
                    ar.numberRequest = 0;
                }
                else
                {
                    // Only usable rows get the browse cell, so BrowseForBinding can only be
                    // reached from rows whose request succeeded and has activations.
                    AddBrowseButtonToBindingCell(rowIndex);

                    row.Cells["colQtyToDownload"].Value = "1";
                    ar.numberRequest = 1;
                    CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);

                    CustomDataGrid.SetCellState(row.Cells["colEarliestVersion"], false); //force us being in a non-editable state for "Earliest Version" cell
                }

                // The binding and quantity cells start read-only in every row; later state changes
                // go through CustomDataGrid.SetCellState.
                row.Cells["colBinding"].ReadOnly = true;
                row.Cells["colQtyToDownload"].ReadOnly = true;

                row.Cells["colAvailable"].Value = ar.numberAvail.ToString();

                row.Cells["colProduct"].Value = ar.productDesc;

                row.Cells["colSerialNumber"].Value = ar.serial;

                row.Cells["colProductKey"].Value = ar.productKey;

                dataGridActivationRequests.Columns["colEarliestVersion"].Visible = true;

                //populate Earliest Versions drop down list
                var earliestVersionComboBox = (DataGridViewComboBoxCell)row.Cells["colEarliestVersion"];
                List<ProductVersionItem> productVersionItems = null;

                // A null or empty version list leaves the combo's DataSource null, so the cell
                // shows the designer's "N/A" null value and the version selection below is
                // skipped.
                if ((ar.ProductVersionItems != null) && (ar.ProductVersionItems.Count() > 0))
                    productVersionItems = ar.ProductVersionItems.ToList();

                earliestVersionComboBox.DataSource = productVersionItems;
                earliestVersionComboBox.ValueMember = "ProductVersion";
                earliestVersionComboBox.DisplayMember = "ProductVersion";

                // The designer gives this column no combo display; only cells that reach this
                // point show a drop-down button.
                earliestVersionComboBox.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;

                var cell = (DataGridViewComboBoxCell)row.Cells["colDestination"];
                // Each row gets its own destination list seeded with the local computer;
                // SetDestinationWithDefault hands this list to GetDefaultDestination and may
                // replace it.
                cell.DataSource = new BindingList<BindingDestination>() { CreateForLocalComputer() };
                cell.ValueMember = "Destination";
                cell.DisplayMember = "DisplayDestination";
                // A null HostID makes SetDestinationWithDefault install the "no valid bindings"
                // placeholder and lock the cell.
                SetDestinationWithDefault(row, ar.HostID);
                row.Cells["colDestination"].ReadOnly = true;

                if (productVersionItems != null)
                {
                    // Selecting the first version and calling EarliestProductVersionChanged sets
                    // SelectedProductVersionItem, the license type text, the quantity cell state
                    // and the binding. ValidateRow, SetBinding and BrowseForBinding all read
                    // SelectedProductVersionItem later.
                    earliestVersionComboBox.Value = productVersionItems.FirstOrDefault().ProductVersion;
                    EarliestProductVersionChanged(row, earliestVersionComboBox.Value.ToString()); //handles change in text and in selection
                }
            }

            // Validation waits until every row exists because the per-serial total in ValidateRow
            // sums across rows. Rows already carrying query error text are skipped, since
            // ValidateRow starts by clearing ErrorText and would erase that message.
            foreach (DataGridViewRow row in dataGridActivationRequests.Rows)
            {
                if(string.IsNullOrEmpty(row.ErrorText)) ValidateRow(row);
            }
            actionHandler.OnBindingRefreshRequest(); //now finish populating rows with what we would find in the lease file
        }

        /// <summary>
        /// Next is enabled as soon as one row has empty ErrorText; an empty grid, or one where
        /// every row has an error, gives false.
        /// </summary>
        public override bool IsNextStepEnabled
        {
            get
            {
                var next = false;
                foreach (DataGridViewRow row in this.dataGridActivationRequests.Rows)
                {
                    if (!string.IsNullOrEmpty(row.ErrorText)) continue;
                    next = true;
                    break;
                }
                return next;
            }
        }

        /// <summary>
        /// Whether the page may advance is decided entirely by the action handler's web-service
        /// request; its result is returned as the approval.
        /// </summary>
        public override bool NavigateToNextPageApproved()
        {
            return actionHandler.OnRequestActivationsFromWebService();
        }
        #endregion

        /// <summary>
        /// Clears the row's error and then runs its checks in order, each one only while no error
        /// is set yet: the quantity is present and an integer, it is not negative, activations are
        /// available, the binding resolves, and the serial's total stays within the available
        /// count. The first failure is the row's only message.
        /// </summary>
        private void ValidateRow(DataGridViewRow rowToValidate)
        {
            rowToValidate.ErrorText = string.Empty;
            var actReq = rowToValidate.Tag as ActRequest;

            if (actReq == null)
            {
                Tracer.TraceCritical("PageEnterQuantities.ValidateRow: row should've had an ActRequest in its Tag property, but didn't");
                return;
            }

            int qty = -1;
            // A null cell value becomes an empty string and gets QuantityToDownloadMissing, the
            // same as blank or whitespace-only text.
            var qtyStr = rowToValidate.Cells["colQtyToDownload"].Value != null ? rowToValidate.Cells["colQtyToDownload"].Value.ToString().Trim() : string.Empty;
            if (string.IsNullOrEmpty(qtyStr))
            {
                rowToValidate.ErrorText = Strings.QuantityToDownloadMissing;
            }
            else
            {
                try
                {
                    // The designer caps input at 5 characters, so text typed through the editor is
                    // at most 99999. Any non-integer text, such as "1a", is caught and reported as
                    // BadIntegerFormatForQty, and qty stays -1.
                    qty = int.Parse(qtyStr);
                }
                catch
                {
                    rowToValidate.ErrorText = Strings.BadIntegerFormatForQty;
                }
            }

            if (string.IsNullOrEmpty(rowToValidate.ErrorText))
            {
                if (qty < 0)
                {
                    rowToValidate.ErrorText = Strings.NegativeQtyDisallowed;
                }
                else if (actReq.numberAvail <= 0)
                {
                    //see comments in PageDidBecomeActive
                    rowToValidate.ErrorText = Strings.QuerySaysNoActivationsRemaining;
                }
            }

            // Resolved even when an error already exists, but only used while the row is still
            // error-free.
            var bindingInfo = BindingFromRow(rowToValidate);
            if (string.IsNullOrEmpty(rowToValidate.ErrorText))
            {
                // The null check comes first, so a null binding cell value never reaches Equals. A
                // failed binding resets quantity to "-1", which GetDesiredQuantityForThisSN skips
                // because it is negative.
                if (bindingInfo == null || (rowToValidate.Cells["colBinding"].Value.Equals(Strings.NoValidBindings)))
                {
                    rowToValidate.ErrorText = Strings.ValidateRowBinding;

                    // reset any valid QTY to be downloaded so we don't show a wrong valid number
                    rowToValidate.Cells["colQtyToDownload"].Value = "-1";
                    CustomDataGrid.SetCellState(rowToValidate.Cells["colQtyToDownload"], false);
                }
                else if (actReq.SelectedProductVersionItem.LicenseType == LicensingService.eLicenseType.Node) // non concurrent
                {
                    CustomDataGrid.SetCellState(rowToValidate.Cells["colQtyToDownload"], true);
                    rowToValidate.Cells["colQtyToDownload"].Value = "1";
                    actReq.numberRequest = 1;
                }
            }

            if (string.IsNullOrEmpty(rowToValidate.ErrorText))
            {
                // Compares the total requested across all rows with this serial against this row's
                // available count. For example, rows "2" and "3" for serial S with available "4"
                // give a total of 5, so each of those rows, when validated, gets
                // RequestedTooManyActivations with 5 and 4. Unparseable available text counts as
                // 0, so any positive total fails.
                string currentSerialNumber = (string)rowToValidate.Cells["colSerialNumber"].Value;
                int desireQtyForThisSN = GetDesiredQuantityForThisSN(currentSerialNumber);
                string availableQuantityString = (string) rowToValidate.Cells["colAvailable"].Value;
                int availableQuantity;
                try
                {
                    availableQuantity = int.Parse(availableQuantityString);
                }
                catch
                {
                     availableQuantity = 0;
                }

                if (desireQtyForThisSN > availableQuantity)
                {
                    rowToValidate.ErrorText = string.Format(Strings.RequestedTooManyActivations, desireQtyForThisSN, availableQuantity);
                }
            }

            // Posted on every call, error or not, so the Next button state follows each validation
            // pass.
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        /// <summary>
        /// Sums the quantity text of every row whose serial cell equals the given serial, including
        /// rows that carry errors. Unparseable text counts as 0 and negatives are skipped; for
        /// example, "2", "-1" and "3" give 5.
        /// </summary>
        private int GetDesiredQuantityForThisSN(string serialNumber)
        {
            int desireQtyForThisSN = 0;
            int qty;
            foreach (DataGridViewRow row in dataGridActivationRequests.Rows)
            {
                // Comparing a string with the cell's object value matches only cell values that
                // are strings equal to it.
                if (serialNumber.Equals(row.Cells["colSerialNumber"].Value))
                {
                    // Quantity cells are always written as strings on this page, which this cast
                    // relies on.
                    var qtyStr = (string)row.Cells["colQtyToDownload"].Value;

                    try
                    {
                        qty = Int32.Parse(qtyStr);
                    }
                    catch
                    {
                        qty = 0;
                    }
                    if (qty >= 0)
                    {
                        desireQtyForThisSN += qty;
                    }
                }
            }
            return desireQtyForThisSN;
        }

        #region Row update code
        /// <summary>
        /// Every row is revalidated, not only the current one, because a quantity change in one row
        /// alters the per-serial total that other rows with the same serial are checked against.
        /// </summary>
        private void dataGridActivationRequests_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewRow currentRow = this.dataGridActivationRequests.CurrentRow;
            if (currentRow == null) return;

            //NOTE: validations for rows ordinarily occur in the CellEndEdit event. However, we're using
            //         a text browse cell, whose TextBoxSetEditingControl doesn't have an way to signal when the
            //       button is clicked. 
            //       We need this validation to occur, as it controls the global Next button validity, so
            //       we use this changed event to make the call.
            foreach (DataGridViewRow row in dataGridActivationRequests.Rows)
            {
                ValidateRow(row);
            }

            dataGridActivationRequests.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        private void dataGridActivationRequests_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //do nothing, but this disables triggering of regular message boxes on error
        }
        /// <summary>
        /// Copies the quantity text into numberRequest after any cell edit. For example, " 3 "
        /// becomes 3. A null value throws inside the try and, like unparseable text, is logged and
        /// stored as 0.
        /// </summary>
        private void dataGridActivationRequests_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var row = dataGridActivationRequests.Rows[e.RowIndex];
            var asActReq = row.Tag as ActRequest;

            if (asActReq == null) return;

            int qty = -1;
            try
            {
                string str = row.Cells["colQtyToDownload"].Value.ToString().Trim();
                asActReq.numberRequest = qty = int.Parse(str);
            }
            catch
            {
                Tracer.TraceCritical("PageEnterQuantities.dataGridActivationInfo_CellEndEdit: qty passed validation, but didn't parse on end edit");
                asActReq.numberRequest = 0;
            }
        }

        /// <summary>
        /// Puts the request's HostID description into the binding cell's tooltip, but only when the
        /// cell has a value and the description is not empty.
        /// </summary>
        private void dataGridActivationInfo_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == dataGridActivationRequests.Columns["colBinding"].Index && e.Value != null)
            {
                var asActReq = dataGridActivationRequests.Rows[e.RowIndex].Tag as ActRequest;
                var cell = dataGridActivationRequests.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (asActReq != null && asActReq.HostID != null && !string.IsNullOrEmpty(asActReq.HostID.Description))
                {
                    cell.ToolTipText = asActReq.HostID.Description;
                }
            }
        }

        /// <summary>
        /// Maps displayed text to a full host ID by a case-insensitive, current-culture match on
        /// ShortHostID. Text that matches nothing is returned unchanged, so a full ID typed by the
        /// user still passes through. With no bindings yet the result is empty, which
        /// BindingFromRow treats as no binding.
        /// </summary>
        private string GetHostIDFromCellText(string bindingText)
        {
            if (bindings == null) return string.Empty;

            foreach (BindingInfo binding in bindings.EverythingEnumerator)
            {
                if(string.Compare(binding.ShortHostID, bindingText, true, CultureInfo.CurrentCulture) == 0)
                {
                    return binding.HostID;
                }
            }

            return bindingText;
        }

        /// <summary>
        /// Resolves the binding cell's text. When the request's current HostID duplicates the
        /// resolved ID, that existing object is reused so its details are kept; otherwise the text
        /// goes through GetBindingFromString, which may build a new object.
        /// </summary>
        private BindingInfo BindingFromRow(DataGridViewRow row)
        {
            var cell = row.Cells["colBinding"];
            var bindingText = cell.Value;
            if (bindingText == null) return null;

            var hostid = GetHostIDFromCellText(bindingText.ToString());
            if (string.IsNullOrEmpty(hostid)) return null;

            var actReq = row.Tag as ActRequest;
            if (actReq != null && actReq.HostID != null && actReq.HostID.IsDuplicateOf(hostid))
            {
                return actReq.HostID;
            }

            return GetBindingFromString(hostid);
        }

        /// <summary>
        /// Asks the action handler first. Failing that, it builds a binding from the guessed host
        /// ID type, and returns null only when no type can be guessed.
        /// </summary>
        private BindingInfo GetBindingFromString(string bindingText)
        {
            BindingInfo result;

            result = this.actionHandler.BindingInfoForText(bindingText);
            if (result != null) return result;

            var bindingCode = BindingInfo.GuessHostIDType(bindingText);
            if (bindingCode == BindingTypeCode.Unknown) return null;

            return BindingInfo.Create(bindingCode, bindingText, string.Empty, true);
        }

        /// <summary>
        /// Each row is re-resolved through SetBinding, which also resets its destination; then Next
        /// is re-evaluated because rows may have gained or lost the NoValidBindings error.
        /// </summary>
        private void OnBindingsRefreshed(object sender, NotificationEventArgs e)
        {
            // A missing or differently typed entry gives null, which GetHostIDFromCellText treats
            // as "no bindings".
            this.bindings = e["LocalBindings"] as BindingCollection;
            this.importedBindings = e["ImportedBindings"] as BindingCollection;

            foreach (DataGridViewRow row in dataGridActivationRequests.Rows)
            {
                SetBinding(row);
            }

            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }
        #endregion

        #region binding text box browse logic
        /// <summary>
        /// Browse handler for the binding cell; its return value becomes the cell's text. Cancel
        /// returns the original text untouched. Otherwise it returns the request's HostID
        /// description, which after SetBinding is the chosen binding's description.
        /// </summary>
        private string BrowseForBinding(string originalText)
        {
            var row = this.dataGridActivationRequests.CurrentRow;
            if (row == null) return originalText;

            string valForDialog = null;
            var actReq = row.Tag as ActRequest;
            var cellValue = row.Cells["colBinding"].Value;
            if (cellValue != null)
            {
                valForDialog = cellValue.ToString();
            }

            //unhook, we don't want to get refreshes while the dialog is up, and then get stale data when we return
            NotificationCenter.RemoveObserver(this, "BindingsUpdated");
            // The dialog receives the current cell text and the technologies supported by the
            // row's selected version, so the row must already have SelectedProductVersionItem set.
            using (var dialog = new DialogSelectBinding(actionHandler, valForDialog, actReq.SelectedProductVersionItem.TechSupported))
            {
                var result = dialog.ShowDialog(this);
                if (result == DialogResult.Cancel)
                {
                    // This early return has to re-add the observer removed above, just as the
                    // normal exit does.
                    NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
                    return originalText;
                }

                // Binding and destination are only replaced when the selection differs from the
                // current HostID; choosing the same binding keeps the existing destination.
                if (actReq.hostid == null || !actReq.HostID.IsDuplicateOf(dialog.SelectedBinding))
                {
                    // We need to have an updated FlexNet binding info with product info contained in it
                    SetBinding(row, dialog.SelectedBinding);

                    // Note: AsFlexNet and AsCodemeter are mutually exclusive, so we can use either to distinguish
                    if (dialog.SelectedBinding.AsFlexNet != null)
                    {
                        // A FlexNet binding takes its default destination through the normal
                        // rules; SetBinding above has already done this once with the same
                        // binding.
                        SetDestinationWithDefault(row, dialog.SelectedBinding);
                    }
                    else if(dialog.SelectedBinding.AsCodeMeter != null)
                    {
                        // Codemeter will have no "Destination" entries in the destination list since it uses the GUID to install
                        //       To indcate why the destion is disabled, set the destination list to have a single value for this binding
                        if (dialog.SelectedBinding.AsCodeMeter.LoadedFromTransportFileName == null)
                        {
                            // The list is replaced by a single entry so that the locked
                            // destination cell still shows something meaningful for this binding.
                            var nonConfigurable = new List<BindingDestination>();
                            //NOTE: we need both the Destination value AND the diplayable string to be the hostId, as when we are saving state, we extrapolate the binding from the path
                            nonConfigurable.Add(new BindingDestination(
                                    "n/a", // "n/a" abbreviation, used as a destination placeholder
                                    dialog.SelectedBinding.Description,
                                    dialog.SelectedBinding.Description,
                                    true,   //enabled
                                    false,  //flexnet
                                    true   //Codemeter
                                    ));
                            (row.Cells["colDestination"] as DataGridViewComboBoxCell).DataSource = new BindingList<BindingDestination>(nonConfigurable);
                            SetDestination(row, dialog.SelectedBinding.Description, false); //force disabling of changing destination since guid based transfers have no need for destinations
                        }
                        else
                        {
                            // CodeMeter with loaded information from transport file, doesn't depend on the availability of this particular CM drive
                            // We don't have to set the default as this drive list was already prepared when calling dialog
                            SetDestinationWithDefault(row, dialog.SelectedBinding);
                        }
                    }
                }
            }

            // Re-subscribed only after the dialog closes, so refreshes during the dialog are not
            // applied to this row while it is open.
            NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
            return actReq.HostID.Description;
        }

        /// <summary>
        /// Replaces the row's plain text cell with a browse cell whose button runs BrowseForBinding
        /// for the current row.
        /// </summary>
        private void AddBrowseButtonToBindingCell(int rowIndex)
        {
            var newCell = new DataGridTextBrowseCell();
            newCell.BrowseHandler = BrowseForBinding;

            //add button to the binding cell
            this.dataGridActivationRequests.Rows[rowIndex].Cells["colBinding"] = newCell;
        }

        /// <summary>
        /// The grid reuses editing controls across cells, so combo handlers are always removed
        /// before the ones for the current column are added; otherwise handlers would stack up or
        /// fire for the wrong column.
        /// </summary>
        private void dataGridActivationRequests_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var control = e.Control as TextBoxBase;
            if (control != null)
            {
                control.AutoSize = false;
            }

            var columnName = ((DataGridView)sender).CurrentCell.OwningColumn.Name;

            #region select page combo boxes
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                var editControl = e.Control as DataGridViewComboBoxEditingControl;
                editControl.SelectionChangeCommitted -= EarliestProductVersionComboBox_SelectionChangeCommitted;
                editControl.SelectionChangeCommitted -= DestinationComboBox_SelectionChangeCommitted;
                editControl.Enter -= EarliestProductVersionComboBox_Enter;

                if (columnName == "colEarliestVersion")
                {
                    editControl.SelectionChangeCommitted += EarliestProductVersionComboBox_SelectionChangeCommitted;
                    editControl.Enter += EarliestProductVersionComboBox_Enter;
                }
                else if (columnName == "colDestination")
                {
                    editControl.SelectionChangeCommitted += DestinationComboBox_SelectionChangeCommitted;
                }
                // The combo branch returns here, so the binding and quantity branches below only
                // see non-combo editors.
                e.CellStyle.BackColor = dataGridActivationRequests.DefaultCellStyle.BackColor; // Resets back the text to black from red for a combo box
                return;
            }
            #endregion

            #region binding page text browse button control
            if (((DataGridView)sender).CurrentCell.OwningColumn.Name == "colBinding")
            {
                var editControl = e.Control as DataGridTextBrowseEditingControl;
                if (editControl != null)
                {
                    // Removing first keeps a single TextChanged handler on a reused editor.
                    editControl.TextChanged -= Binding_TextChanged;
                    editControl.TextChanged += Binding_TextChanged;
                }
            }
            #endregion

            #region quantity page input boxes
            if (((DataGridView)sender).CurrentCell.OwningColumn.Name == "colQtyToDownload")
            {
                // validate numbers only input box
                var editControl = e.Control as TextBox;
                if (editControl != null) 
                {
                    editControl.KeyPress += QuantityColumnKeyPress;
                    editControl.ContextMenuStrip = new ContextMenuStrip(); // Disable right click copy/paste for this cell
                }
            }
            #endregion
        }

        /// <summary>
        /// Setting Handled discards a keystroke. Ctrl+V is itself a control character, so it must
        /// be rejected before the test below, which lets control characters such as backspace
        /// through.
        /// </summary>
        private void QuantityColumnKeyPress (object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 22) // Paste key (CTRL + V)
            {
                e.Handled = true;
                return;
            }

            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) // Only numbers (0-9) and control characters (like backspace) are allowed
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Re-resolves the binding on every keystroke in the browse cell. Text that doesn't resolve
        /// leaves the request's HostID and destination as they were.
        /// </summary>
        private void Binding_TextChanged(object sender, System.EventArgs e)
        {
            var bindText = sender as DataGridTextBrowseEditingControl;
            if (bindText == null) return;
            var row = dataGridActivationRequests.Rows[bindText.EditingControlRowIndex];

            var binding = GetBindingFromString(bindText.Text);
            if (binding != null)
            {
                SetBinding(row, binding);
                SetDestinationWithDefault(row, binding);
            }
        }
        #endregion

        #region combo box handling for earliest version and destination
        /// <summary>
        /// Opens the list as soon as the editor gets focus; an empty cell starts with no item
        /// selected.
        /// </summary>
        private void EarliestProductVersionComboBox_Enter(object sender, System.EventArgs e)
        {
            var editControl = sender as DataGridViewComboBoxEditingControl;
            if (editControl == null) return;
            if (dataGridActivationRequests.CurrentCell.Value == null)
                editControl.SelectedIndex = -1; //no selection to start with

            editControl.DroppedDown = true;
        }
        /// <summary>
        /// Display and value members are both ProductVersion, so the formatted text equals the
        /// value used for matching. The Enter handler is dropped so the list does not reopen on
        /// this editor until EditingControlShowing adds it again.
        /// </summary>
        private void EarliestProductVersionComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            var editControl = sender as DataGridViewComboBoxEditingControl;
            if (editControl == null) return;
            var row = dataGridActivationRequests.Rows[editControl.EditingControlRowIndex];
            EarliestProductVersionChanged(row, editControl.EditingControlFormattedValue.ToString().Trim());
            editControl.Enter -= EarliestProductVersionComboBox_Enter;
        }

        /// <summary>
        /// Matches the version by exact string. With no match, SelectedProductVersionItem and the
        /// row's license settings stay as they were; only the binding cell state is updated.
        /// </summary>
        private void EarliestProductVersionChanged(DataGridViewRow row, string selectedEarliestProductVersion)
        {
            var actReq = row.Tag as ActRequest;
            var selectedProductVersionItem = actReq.ProductVersionItems.FirstOrDefault(versionItem => versionItem.ProductVersion == selectedEarliestProductVersion);

            if (selectedProductVersionItem != null)
            {
                actReq.SelectedProductVersionItem = selectedProductVersionItem;

                UpdateRowBasedOnLicenseType(row, selectedProductVersionItem);
            }

            if (actReq.numberAvail > 0)
                CustomDataGrid.SetCellState(row.Cells["colBinding"], false);
        }

        /// <summary>
        /// Starts from the binding in the cell, else the request's bindingInfo, and asks the action
        /// handler for the best binding among the local bindings, then the imported ones, for the
        /// selected version. On failure both the error and the cell read NoValidBindings. On
        /// success that error is cleared only if it is exactly NoValidBindings, so other errors
        /// stay.
        /// </summary>
        private void SetBinding(DataGridViewRow row)
        {
            var actReq = row.Tag as ActRequest;
            var grabBinding = BindingFromRow(row);

            if (grabBinding == null) grabBinding = actReq.bindingInfo;
            var bestBinding = this.actionHandler.GetBinding(grabBinding, bindings, actReq.ProductVersionItems, actReq.SelectedProductVersionItem);
            if(bestBinding == null) bestBinding = this.actionHandler.GetBinding(grabBinding, importedBindings, actReq.ProductVersionItems, actReq.SelectedProductVersionItem);
            SetBinding(row, bestBinding);

            if (bestBinding == null)
            {
                row.ErrorText = Strings.NoValidBindings;
                row.Cells["colBinding"].Value = Strings.NoValidBindings;
            }
            else
            {
                if (row.ErrorText == Strings.NoValidBindings)
                    row.ErrorText = string.Empty;
            }
        }
        /// <summary>
        /// Completes binding process based on rules for build in/exclusion of bindings
        /// </summary>
        /// <param name="binding"></param>
        private void SetDestinationWithDefault(DataGridViewRow row, BindingInfo binding) //sets destination with a default value based on rules about whether a user can/can't choose destination
        {
            // Without a binding the list becomes a single placeholder and the destination is
            // locked.
            if (binding == null)
            {
                (row.Cells["colDestination"] as DataGridViewComboBoxCell).DataSource = new BindingList<BindingDestination>() { CreateForNoValidBinding() };
                SetDestination(row, Strings.NoValidBindings, false);
                return;
            }

            var actReq = row.Tag as ActRequest;
            var config = row.Cells["colDestination"] as DataGridViewComboBoxCell;
            var canUserChangeDestination = false;
            // The handler sees the row's current list and the scanned drives, and reports through
            // canUserChangeDestination whether the user may pick another destination.
            var defaultDestination = actionHandler.GetDefaultDestination(binding, actReq.SelectedProductVersionItem, (config.DataSource as BindingList<BindingDestination>), allAvailableDrives, out canUserChangeDestination);

            if (defaultDestination != null)
            {
                // For CodeMeter the list is cut down to the default alone and the user cannot
                // change it, whatever the handler reported.
                if (binding.AsCodeMeter != null)
                {
                    // CodeMeter dongle gets its config destination based on what is in the loaded transport file 
                    (row.Cells["colDestination"] as DataGridViewComboBoxCell).DataSource = new BindingList<BindingDestination>() { defaultDestination }; //config.DataSource needs to be a BindingList otherwise we won't see the default binding in dest list!
                    canUserChangeDestination = false;
                }
                // A null default leaves the current destination and list as they were.
                SetDestination(row, defaultDestination.Destination, canUserChangeDestination);
            }
        }

        /// <summary>
        /// Completes binding process by updating the actreq info and the displayed data
        /// </summary>
        /// <param name="binding"></param>
        private void SetBinding(DataGridViewRow row, BindingInfo binding)
        {
            // A null binding leaves HostID and cell text unchanged, but the destination is still
            // reset to the placeholder below.
            if (binding != null)
            {
                (row.Tag as ActRequest).HostID = binding;
                row.Cells["colBinding"].Value = binding.Description;
            }

            SetDestinationWithDefault(row, binding);
        }

        /// <summary>
        /// Node licenses force quantity "1"; other types only change the quantity cell's state when
        /// activations are available. SetBinding runs last because the best binding depends on the
        /// newly selected version.
        /// </summary>
        private void UpdateRowBasedOnLicenseType(DataGridViewRow row, ProductVersionItem productVersionItem)
        {
            row.Cells["colType"].Value = productVersionItem.LicenseTypeAsLocalizedString; // Concurrent vs Non Concurrent

            var actReq = row.Tag as ActRequest;
            if (productVersionItem.LicenseType == LicensingService.eLicenseType.Node)
            {
                // Non-concurrent licenses can only be updated one at a time, disables the quantity column and forces it to one. 
                CustomDataGrid.SetCellState(row.Cells["colQtyToDownload"], true);
                row.Cells["colQtyToDownload"].Value = "1";
            }
            else
            {
                if (actReq.numberAvail > 0)
                    CustomDataGrid.SetCellState(row.Cells["colQtyToDownload"], false);
            }

            SetBinding(row);
        }

        /// <summary>
        /// Any destination the user picks from the list keeps the cell changeable.
        /// </summary>
        private void DestinationComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var editControl = sender as DataGridViewComboBoxEditingControl;
            if (editControl == null) return;

            var selectedDestination = editControl.SelectedItem as BindingDestination;

            var row = dataGridActivationRequests.Rows[editControl.EditingControlRowIndex];

            SetDestination(row, selectedDestination.Destination, true);
        }

        /// <summary>
        /// Keeps the request and the cell in step: both receive the same destination string, and
        /// the cell's state follows userCanChangeDestination.
        /// </summary>
        private void SetDestination(DataGridViewRow row, string driveDestination, bool userCanChangeDestination)
        {
            if (row == null) return;
            if (driveDestination == null) return; // can't happen, but fxcop complains if we don't have it

            (row.Tag as ActRequest).Destination = driveDestination;
            row.Cells["colDestination"].Value = driveDestination;

            CustomDataGrid.SetCellState(row.Cells["colDestination"], !userCanChangeDestination);
        }
        #endregion

        #region drive support
        private static BindingDestination CreateForLocalComputer()
        {
            // Default entry, which is also the first entry of every drive scan.
            return new BindingDestination("C", PathElementLocal.Default, Strings.DestinationLocalComputer, false, false, false);
        }

        private static BindingDestination CreateForNoValidBinding()
        {
            return new BindingDestination("n/a", Strings.NoValidBindings, Strings.NoValidBindings, false, false, false); //"n/a" is an abbreviation used a placeholder value, shouldn't need to be localized
        }

        /// <summary>
        /// Uses the first character of the drive name as its letter; for example, a drive named
        /// "E:\" gives "E" and the destination "E:\Activations". The display text uses the volume
        /// label when there is one, or the letter-only format when there isn't.
        /// </summary>
        private static BindingDestination CreateForRemoveableDrive(DriveInfoPlus drive)
        {
            if (drive == null) throw new System.ArgumentNullException();
            var driveLetter = drive.Name.Substring(0, 1);
            var destinationFolderConcatination = string.Format(@"{0}:\Activations", driveLetter); //not localized; the destination folder expected by FlexNet is always in english
            var display = string.IsNullOrEmpty(drive.VolumeLabel) ?
                            string.Format(Strings.FormatNoVolumeLabelAndDriveLetter, driveLetter) :
                            string.Format(Strings.FormatVolumeLabelAndDriveLetter, drive.VolumeLabel, driveLetter);
            return new BindingDestination(driveLetter, destinationFolderConcatination, display, true, drive.IsFlexNetDongle, drive.IsCodeMeterDongle);
        }

        /// <summary>
        /// Evaluates the available drives in the background, so they are known before the destination combo box is first used.
        /// The "C" drive always exists, so the destination list always has at least one entry.
        /// The evaluation is repeated whenever a device change is reported.
        /// </summary>
        private readonly BackgroundWorker driveDestinationWorker = new BackgroundWorker();

        /// <summary>
        /// Runs on a worker thread, so it only builds the list and touches no controls.
        /// </summary>
        private void driveDestinationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = GetDriveDestinations();
        }
        private void driveDestinationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed scan has no result; the drives found before are kept.
            if (e.Error != null) return;
            // RunWorkerCompleted is raised through the synchronization context captured at start,
            // so on the UI thread when started from it. Rows already on screen keep their
            // destinations until SetDestinationWithDefault runs for them again.
            this.allAvailableDrives = e.Result as List<BindingDestination>;
        }

        /// <summary>
        /// Local computer first, then removable drives with free space or that are CodeMeter
        /// dongles. For example, a full stick with 0 bytes free that is not a CodeMeter dongle is
        /// left out.
        /// </summary>
        private IList<BindingDestination> GetDriveDestinations()
        {
            var destList = new List<BindingDestination>() { CreateForLocalComputer() };

            DriveInfoPlus.GetRemovableDrives();

            destList.AddRange(DriveInfoPlus.GetRemovableDrives().Where(drive => drive.AvailableFreeSpace > 0 || drive.IsCodeMeterDongle).Select(drive => CreateForRemoveableDrive(drive)));
            return destList;
        }

        #endregion
    }
}
