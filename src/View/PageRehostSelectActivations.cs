/*
 * Shows a grid of rehostable activations for one connection type, lets the user check rows and
 * pick quantities, and passes the chosen items to the action handler when moving to the next step.
 * PageDidBecomeActive resets the handler's rehost state and fills the grid through PopulateGrid.
 * The import button merges an imported file's items and receipts into the grid through
 * PopulateGrid and AppendGridWithReceipts. Each row's Tag holds the grouped items behind it,
 * either RehostInfo or RehostReceipt objects, and the selection helpers read those lists back out.
 * NavigateToNextPageApproved rehosts receipts first and then info items, and in the this-computer
 * case it chooses the end page from the result.
 */
namespace TorvaZa.SolviTo.FTAManager.View
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using FTACore;
    using Presenter;

    public partial class PageRehostSelectActivations : PageBaseStepper
    {
        /// <summary>
        /// The parent page viewed as a StepControl. The constructor ensures it is non-null, and
        /// NavigateToNextPageApproved uses it to set the following steps.
        /// </summary>
        StepControl stepper = null;
        /// <summary>
        /// Fixed at construction. It picks the page ID, the prompt text, whether the import button
        /// shows, which groups PopulateGrid keeps and the ranges offered in the quantity combo
        /// boxes.
        /// </summary>
        ConnectionType myConnectionType;

        public PageRehostSelectActivations(PageBase parentPage, IUserActionHandler actionHandler, ConnectionType myConnectionType)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
            this.myConnectionType = myConnectionType;

            // The cast must succeed because later steps are queued on the parent. Any other parent
            // type makes construction fail with InvalidCastException.
            stepper = ParentPage as StepControl;
            if (stepper == null)
                throw new InvalidCastException("Parent of PageRehostSelectActivations must derive from StepControl");
        }


        #region PageBase Overrides

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleRehostSelect; }
        }

        public override PageID GetPageID
        {
            get
            {
                // InternetOnThisComputer and any other value fall to the default branch.
                switch (myConnectionType)
                {
                    case ConnectionType.InternetOnAnotherComputer:
                        return PageID.RehostSelectActivationsNearInternet;
                    case ConnectionType.NoInternet:
                        return PageID.RehostSelectActivationsNoInternet;
                    default:
                        return PageID.RehostSelectActivationsWithInternet;
                }
            }
        }

        public override void PageDidBecomeActive()
        {
            // The handler is told the connection type and reset before the rehost list is fetched
            // below, so the list belongs to a fresh rehost for this type.
            actionHandler.OnSetRehostConnectionType(myConnectionType);
            actionHandler.OnResetRehost();

            gridSelect.Rows.Clear();

            switch (myConnectionType)
            {
                case ConnectionType.InternetOnAnotherComputer:
                    labelPrompt.Text = string.Format(Strings.RehostSelectActivationsInternetOnAnotherComputer, NextPageNavigationTitle);
                    buttonImport.Hide();
                    break;
                case ConnectionType.NoInternet:
                    labelPrompt.Text = string.Format(Strings.RehostSelectActivationsNoInternet, NextPageNavigationTitle);
                    buttonImport.Hide();
                    break;

                default:
                    // Only the this-computer prompt also receives the import button's text, since
                    // only that case shows the button.
                    labelPrompt.Text = string.Format(Strings.RehostSelectActivationsInternetOnThisComputer, NextPageNavigationTitle, buttonImport.Text);
                    buttonImport.Show();
                    break;
            }

            var rehostList = actionHandler.OnGetRehostList();

            // PopulateGrid writes cell values; with the handler attached, those writes could check
            // rows and post notifications. The handler is reattached once the grid is filled.
            gridSelect.CellValueChanged -= gridSelect_CellValueChanged;
            PopulateGrid(rehostList);
            gridSelect.CellValueChanged += gridSelect_CellValueChanged;
        }

        public override bool PageDidBecomeInactive()
        {
            // Clearing the rows also drops the item lists stored in their Tags. The page always
            // agrees to become inactive.
            gridSelect.Rows.Clear();
            return true;
        }

        /// <summary>
        /// Adds one preselected, locked row for each group of receipts that share serial number,
        /// host ID and product version. The group's receipts go into the row's Tag so that
        /// GetSelectedReceiptItemsFromGrid can return them. The quantity offered is the group's
        /// total plus one for each zero-quantity receipt: quantities 2 and 0 give 2 + 1 = 3. The
        /// available column shows the not-applicable text, and the combo holds only that one value.
        /// </summary>
        private void AppendGridWithReceipts(IEnumerable<TorvaZa.SolviTo.FTACore.RehostReceipt> rehostReceipts) 
        {
            foreach (var group in rehostReceipts.GroupBy(item => new { item.SerialNumber, item.BindingInfo.HostID, item.ProductVersion }))
            {
                var rehostReceipt = group.FirstOrDefault();

                int rowIndex = gridSelect.Rows.Add();
                DataGridViewRow row = gridSelect.Rows[rowIndex];

                row.Tag = group.ToList(); // Store RehostReceipt objects in the row.

                row.Cells["colProductForRehost"].Value = rehostReceipt.ProductName;
                row.Cells["colSerialForRehost"].Value = rehostReceipt.SerialNumber;

                if (rehostReceipt.BindingInfo is BindingCmBase)
                    row.Cells["colBindingForRehost"].Value = rehostReceipt.BindingInfo.Description;
                else
                    row.Cells["colBindingForRehost"].Value = rehostReceipt.BindingInfo.TechSpecificHostID;

                row.Cells["colProductVersionForRehost"].Value = rehostReceipt.ProductVersion;
				// Checked and read-only, so the user cannot leave a receipt row out of the rehost.
				row.Cells["colSelectForRehost"].Value = true;
                row.Cells["colSelectForRehost"].ReadOnly = true;

                CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);

                var availableSum = rehostReceipts.Where(r => r.SerialNumber == rehostReceipt.SerialNumber && r.BindingInfo.HostID == rehostReceipt.BindingInfo.HostID && r.ProductVersion == rehostReceipt.ProductVersion).Sum(r => r.Quantity);
                var availableSumPartial = group.Where(r => r.BindingInfo.HostID == rehostReceipt.BindingInfo.HostID && r.Quantity == 0).Count();
                availableSum += availableSumPartial;

                row.Cells["colAvailableForRehost"].Value = new IntString(Strings.NotApplicableAbbr);
                SetQuantityToRehostComboBox(row, true, availableSum);

                if (rehostReceipt.Expiration != null)
                {
                    var expDateValue = (DateTime)rehostReceipt.Expiration;
                    row.Cells["colExpiresForRehost"].Value = expDateValue.ToShortDateString();
                }

                CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
            }
        }
    	
    	/// <summary>
    	/// Fills a row's quantity combo with the allowed values as strings and selects avail.
    	/// Locked rows, and every row in the no-internet and another-computer cases, get a single
    	/// entry. A changeable row under any other type gets 1 through the available count.
    	/// Example: changeable with available 4 gives "1" to "4" with "4" selected; locked with
    	/// count 3 gives just "3".
    	/// </summary>
    	private void SetQuantityToRehostComboBox(DataGridViewRow row, bool isNotChangeable, int quanityToRehost)
    	{
            DataGridViewComboBoxCell combo = row.Cells["colQuantityToRehost"] as DataGridViewComboBoxCell;
            // For changeable rows the count is read from the available cell's text, so that cell
            // must be filled before this is called, as PopulateGrid does.
            int avail = (isNotChangeable) ? quanityToRehost : Convert.ToInt32(row.Cells["colAvailableForRehost"].Value.ToString());

            int maxRange = myConnectionType == ConnectionType.NoInternet || myConnectionType == ConnectionType.InternetOnAnotherComputer || isNotChangeable
                ? 1 
                : avail;

            var list = Enumerable.Range(myConnectionType != ConnectionType.NoInternet && myConnectionType != ConnectionType.InternetOnAnotherComputer && !isNotChangeable ? 1 : avail, maxRange).ToList().ConvertAll<string>(delegate(int i) { return i.ToString(); });
            combo.DataSource = list;
            combo.Value = avail.ToString();

            // A single choice hides the drop-down and deemphasizes the row, whatever the
            // connection type. This includes a changeable row with exactly one available.
            if (1 == maxRange)
            {
                combo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                CustomDataGrid.SetCellState(combo, true);
            }
            else
            {
                if (myConnectionType == ConnectionType.InternetOnThisComputer)
                {
                    CustomDataGrid.SetCellState(combo, false);
                }
            }
    	}

        /// <summary>
        /// Rebuilds the grid from a RehostList with one row for each group that shares serial
        /// number, host ID and product version, and stores the group's RehostInfo list in the row's
        /// Tag. Imported rows start checked and locked. Other rows start with no select value and
        /// are deemphasized.
        /// </summary>
        private void PopulateGrid(RehostList list)
        {
            gridSelect.Rows.Clear();

            foreach (var group in list.GroupBy(item => new { item.SerialNumber, item.HostID, item.ProductVersion }))
            {
                var info = group.FirstOrDefault();

				// Only the group's first item is tested for FlexNet, and the whole group is kept
				// or skipped with it.
				if ((myConnectionType == ConnectionType.NoInternet) && !info.IsFlexNet)
					continue;

                int rowIndex = gridSelect.Rows.Add();
                DataGridViewRow row = gridSelect.Rows[rowIndex];

                row.Tag = group.ToList(); // Store RehostInfo objects in the row.

                row.Cells["colProductForRehost"].Value = info.ProductName;
                row.Cells["colSerialForRehost"].Value = info.SerialNumber;

                if (info is RehostCm)
                    row.Cells["colBindingForRehost"].Value = ((RehostCm)info).Binding.Description;
                else
                    row.Cells["colBindingForRehost"].Value = info.HostID;

                row.Cells["colProductVersionForRehost"].Value = info.ProductVersion;

                // Each zero-quantity item counts as one. Example: quantities 3 and 0 with partial
                // quantities 1 and 0 give availableSum 3 + 1 = 4 and partialSum 1 + 1 = 2.
                var availableSum = group.Where(r => r.HostID == info.HostID).Sum(r => r.Quantity);    
                var partialSum = group.Where(r => r.HostID == info.HostID).Sum(r => r.PartialQuantity);
                var availableSumPartial = group.Where(r => r.HostID == info.HostID && r.Quantity == 0).Count();
                availableSum += availableSumPartial;
                partialSum += availableSumPartial;

                // Only local items with a positive total show a number; the others show the
                // not-applicable text.
                if (availableSum > 0 && info.IsLocal)
                    row.Cells["colAvailableForRehost"].Value = new IntString(availableSum);
                else
                    row.Cells["colAvailableForRehost"].Value = new IntString(Strings.NotApplicableAbbr);
                
                // Locked rows (imported or expired) offer partialSum; changeable rows ignore it
                // and use the available cell.
                SetQuantityToRehostComboBox(row, info.IsImported || info.IsExpired(), partialSum);

                if (info.Expiration != null)
                {
                    var expDateValue = (DateTime)info.Expiration;
					// An expiry of DateTime.MinValue leaves the expiry cell empty.
					if(expDateValue > DateTime.MinValue)
						row.Cells["colExpiresForRehost"].Value = expDateValue.ToShortDateString();
                }

                // A row with error text still appears, but IsNextStepEnabled does not count it.
                if (info.Error != null)
                    row.ErrorText = info.Error;

                if (info.IsImported)
                {
                    row.Cells["colSelectForRehost"].Value = true;
                    row.Cells["colSelectForRehost"].ReadOnly = true;

					// An imported row with an error stays read-only but unchecked, so the user
					// cannot select it.
					if(info.Error != null)
					{
						row.Cells["colSelectForRehost"].Value = false;
					}
                }
                else
                {
                    // The select value is left unset, so the row counts as unchecked until the
                    // user ticks it or changes its quantity.
                    CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                    CustomDataGrid.SetCellState(row.Cells["colSelectForRehost"], false);
                }
            }
        }

		/// <summary>
		/// Enables the next step once any one row is checked and has no error text; receipt rows
		/// and info rows both count.
		/// </summary>
		public override bool IsNextStepEnabled
		{
			get
			{
				if (gridSelect.Rows.Count > 0)
				{
					foreach (DataGridViewRow row in gridSelect.Rows)
					{
                 		// the row in the grid is checked and doesn't have any errors
                     	if (row.Cells["colSelectForRehost"].Value as bool? == true && string.IsNullOrEmpty(row.ErrorText))
							return true;

					}
				}

                return false;
			}
		}

        /// <summary>
        /// Returns false, keeping the user on this page, when the confirmation is cancelled, the
        /// transport file check fails, or OnRehost reports FailAndRetry. FailButContinue still lets
        /// navigation go ahead.
        /// </summary>
        public override bool NavigateToNextPageApproved()
        {
            RehostResult resultFromRehost = null;

            // Building this list also writes PartialQuantity into the RehostInfo objects held by
            // the rows, so those objects carry the chosen quantities into OnRehost.
            var selectForRehost = GetSelectedRehostItemsFromGrid(gridSelect);
            if (selectForRehost.Count > 0)
            {
                string msg = "";
                switch (myConnectionType)
                {
                    case ConnectionType.InternetOnThisComputer:
                        msg = Strings.RehostGenericLabel;
                        break;
                    case ConnectionType.InternetOnAnotherComputer:
                        msg = Strings.RehostGenericLabel + "\n\n" + Strings.RehostWritingToTransportFilePhase1;
                        break;
                    case ConnectionType.NoInternet:
                        msg = Strings.RehostGenericLabel + "\n\n" + Strings.RehostWritingForManualRehost;
                        break;
                }

                using Form dlg = new DialogConfirmRehost(selectForRehost, msg);
                // Only selected info items trigger this confirmation; receipts are rehosted
                // without it.
                if (DialogResult.OK != dlg.ShowDialog(this))
                    return false;
            }
            
            IList<RehostReceipt> rehostReceipts = GetSelectedReceiptItemsFromGrid(gridSelect);
            if (rehostReceipts.Any())
            {
                if (myConnectionType == ConnectionType.InternetOnAnotherComputer)
                {
                    // The transport file is checked before each handler call in the
                    // another-computer case, once for receipts and again for info items.
                    string error = TransportFile.ValidateTransportFileAccess(actionHandler.OnGetTransportFile());
                    if (!String.IsNullOrEmpty(error))
                    {
                        MessageBox.Show(this, error, Strings.CaptionTransportFileError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                resultFromRehost = actionHandler.OnRehostReceipts(this, rehostReceipts);
            }

            if (selectForRehost.Any())
            {
                if (myConnectionType == ConnectionType.InternetOnAnotherComputer)
                {
                    string error = TransportFile.ValidateTransportFileAccess(actionHandler.OnGetTransportFile());
                    if (!String.IsNullOrEmpty(error))
                    {
                        MessageBox.Show(this, error, Strings.CaptionTransportFileError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // When both lists have items, this result replaces the receipt result, so the
                // steps below see only the OnRehost code.
                resultFromRehost = actionHandler.OnRehost(this, selectForRehost);

                if (resultFromRehost.Code == RehostResultCode.FailAndRetry)
                {
                    return false;
                }
            }

			// Only the this-computer case picks the following page here. FailButContinue leads to
			// the failure page with the error message, and any other code leads to the success
			// page.
			if (myConnectionType == ConnectionType.InternetOnThisComputer)
			{
			    if (RehostResultCode.FailButContinue == resultFromRehost.Code)
			    {
			        stepper.SetFutureSteps(new PageRehostEndInternetFail(stepper, actionHandler, resultFromRehost.ErrorMessage));
			    }
			    else
			    {
			        stepper.SetFutureSteps(new PageRehostEndInternetSuccess(stepper, actionHandler));
			    }
			}

        	if (resultFromRehost.Code == RehostResultCode.Success)
            	gridSelect.Rows.Clear();

			return resultFromRehost.Code != RehostResultCode.FailAndRetry;
        }

        /// <summary>
        /// Collects the RehostInfo items of checked rows and spreads each row's chosen quantity
        /// over its items in order. Each item gets its whole Quantity while that still fits, the
        /// next item gets the remainder, and the loop stops once the total is reached. Example:
        /// quantities 3, 2 and 0 with a choice of 4 give partials 3 and 1, and the third item is
        /// left out. Receipt rows and rows with an unreadable quantity add nothing.
        /// </summary>
        private RehostList GetSelectedRehostItemsFromGrid(DataGridView grid)
        {
            RehostList selectedItems = new RehostList();
            var selectedRows = from DataGridViewRow row in grid.Rows
                          where (bool?)row.Cells["colSelectForRehost"].Value == true
                          select row;
			
			foreach (DataGridViewRow row in selectedRows)
            {
                var items = row.Tag as List<RehostInfo>;
                if (items != null)
                {
                    // determine the amount to be rehosted from the grid "dropdown"
                    var quantityToRehost = GetQuantityValueFromCell(row.Cells["colQuantityToRehost"]);
									
					if (quantityToRehost != null)
	                {
		                // use the quantity from the grid to rehost the correct number of activations
		                int remainingCountToApplyPartial = 0;					
		                foreach (RehostInfo rehostItem in items)
						{
							 if ((remainingCountToApplyPartial + rehostItem.Quantity) <= (int)quantityToRehost)
							 {
							     rehostItem.PartialQuantity = rehostItem.Quantity;
							     remainingCountToApplyPartial = remainingCountToApplyPartial + rehostItem.Quantity;
							 }
							 else 
							 {
								 int partial = (int)quantityToRehost - remainingCountToApplyPartial;
								 rehostItem.PartialQuantity = partial;
								 remainingCountToApplyPartial = remainingCountToApplyPartial + partial;
							 }
							
							 selectedItems.Add(rehostItem);							
							
							 // Zero-quantity items are still added, with partial 0, until the
							 // total is met.
							 if (remainingCountToApplyPartial >= quantityToRehost)
								 break;
						}
	                }
                }
            }

            return selectedItems;
        }

        /// <summary>
        /// Returns every receipt from checked rows whose Tag holds a receipt list. For info rows
        /// the cast yields null, so they are skipped.
        /// </summary>
        private IList<RehostReceipt> GetSelectedReceiptItemsFromGrid(DataGridView grid)
        {
            List<RehostReceipt> selectedItems = new List<RehostReceipt>();
            var selectedRows = from DataGridViewRow row in grid.Rows
                          where (bool?)row.Cells["colSelectForRehost"].Value == true
                          select row;

            foreach (DataGridViewRow row in selectedRows)
            {
                var items = row.Tag as List<RehostReceipt>;
                if (items != null)
                    selectedItems.AddRange(items);
            }

            return selectedItems;
        }

        /// <summary>
        /// Commits check box and combo edits at once, so gridSelect_CellValueChanged fires as the
        /// user clicks instead of when the cell loses focus. Checked rows are validated before the
        /// commit.
        /// </summary>
        private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewRow rowBeingEdited = gridSelect.CurrentRow;
            if (rowBeingEdited == null)
                return;

            //Validating row with incorrect value 
            if (rowBeingEdited.Cells["colSelectForRehost"].Value as bool? == true)
                ValidateRow(rowBeingEdited);           
            gridSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        
        /// <summary>
        /// An empty handler stops the grid from showing its default data error dialog.
        /// </summary>
        private void gridSelect_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Sets or clears the row's error text by comparing the chosen quantity with the available
        /// count, but only when the available cell holds a valid IntString. Example: available 4
        /// with 5 chosen gives the too-many message with 5 and 4; 0 chosen gives the not-enough
        /// message; text that is not an integer gives the invalid-quantity message. The
        /// notification is posted in every case so the next button is re-evaluated.
        /// </summary>
        private void ValidateRow(DataGridViewRow rowToValidate)
        {
            rowToValidate.ErrorText = String.Empty;

            //Validating row with incorrect value 
            IntString availValue = rowToValidate.Cells["colAvailableForRehost"].Value as IntString;
            if (availValue != null && availValue.IsValidInteger)
            {
                int? availableCount = GetQuantityValueFromCell(rowToValidate.Cells["colAvailableForRehost"]);
                int? quantityToRehostBox = GetQuantityValueFromCell(rowToValidate.Cells["colQuantityToRehost"]);

                if (quantityToRehostBox != null)
                {
                    if (availableCount != null && quantityToRehostBox > availableCount)
                        rowToValidate.ErrorText = String.Format(Strings.RehostingTooManyActivations,
                                                                (int)quantityToRehostBox, (int)availableCount);
                    else if (quantityToRehostBox < 1)
                        rowToValidate.ErrorText = Strings.RehostingNotEnoughActivations;
                }
                else
                {
                    rowToValidate.ErrorText = Strings.RehostQuantityInvalid;
                }
            }
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        /// <summary>
        /// Parses the cell's trimmed text as an integer, and returns null when the cell or its
        /// value is null or the text is not an integer.
        /// </summary>
        private int? GetQuantityValueFromCell(DataGridViewCell cell)
        {
            if (cell == null)
                return null;

            if (cell.Value == null)
                return null;

            int quantity = -1;
            if (int.TryParse(cell.Value.ToString().Trim(), out quantity))
                return quantity;

            return null;
        }

        /// <summary>
        /// Changing a row's quantity checks that row automatically. The current row is used rather
        /// than the event's row index, and any exception is swallowed so that it does not leave the
        /// event.
        /// </summary>
        private void gridSelect_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow rowBeingEdited = gridSelect.CurrentRow;
                if (rowBeingEdited == null)
                    return;

                if (e.ColumnIndex == gridSelect.Columns["colQuantityToRehost"].Index)
                {
                    rowBeingEdited.Cells["colSelectForRehost"].Value = true;
                }

                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            }
            catch { }
		}

        /// <summary>
        /// Lets the user pick an XML file and imports it through the handler. The grid is then
        /// rebuilt from the current items plus the imported ones, and earlier selections and
        /// quantities are restored. A null import result leaves the grid unchanged.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            using OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.FileName = Strings.DefaultTransportFileName;
            ofd.InitialDirectory = actionHandler.GetDefaultDataFileLocation();
            ofd.DefaultExt = "xml";
            ofd.Filter = String.Format("{0} (*.xml)|*.xml", Strings.XmlFiles);
            ofd.AddExtension = true;

            if (ofd.ShowDialog(this) != DialogResult.OK)
                return;

            RehostData importedData = actionHandler.OnImportRehostData(this, ofd.FileName);
            if (importedData == null)
                return;

            IEnumerable<RehostInfo> previousRehost = importedData.RehostItems;
            IEnumerable<RehostReceipt> receiptItems = importedData.BuildRehostReceiptsFromData();

            // Detached for the whole rebuild and restore, so writing the restored quantities does
            // not run the check-on-change logic. It is reattached at the end.
            gridSelect.CellValueChanged -= gridSelect_CellValueChanged;

            // combine two pieces together so we can refresh the grid and just reselect the previous items.
            RehostList combinedList = new RehostList();
            RehostList selectedList = new RehostList();
            // Only rows holding RehostInfo lists are carried over. PopulateGrid drops the existing
            // receipt rows, and only the newly imported receipts are appended.
            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                var items = row.Tag as List<RehostInfo>;
                if (items != null)
                {
                    combinedList.Add(items);
                    if ((bool?)row.Cells["colSelectForRehost"].Value == true)
                    {
                        var quantity = GetQuantityValueFromCell(row.Cells["colQuantityToRehost"]);
                        if (quantity != null)
                        {
                            // The chosen quantity is kept on the group's first item so it can be
                            // written back to the rebuilt row.
                            items.FirstOrDefault().PartialQuantity = (int)quantity;
                        }

                        selectedList.Add(items);
                    }
                }
            }

            foreach (RehostInfo rehostInfo in previousRehost)
                combinedList.Add(rehostInfo);

            // PopulateGrid regroups everything, so an imported item with the same serial number,
            // host ID and version as an existing one lands in the same row.
            PopulateGrid(combinedList);
            AppendGridWithReceipts(receiptItems);

            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");

            // now we need to go back through and select the previously selected items.
            foreach (DataGridViewRow row in gridSelect.Rows)
            {
                var items = row.Tag as List<RehostInfo>;
                if (items != null)
                {
                    foreach (RehostInfo alreadySelected in selectedList)
                    {
                        // A row is matched when its first item is == to a saved item. The saved
                        // PartialQuantity goes back into the combo as text, and the row is checked
                        // again.
                        if (items.FirstOrDefault() == alreadySelected)
                        {
                            row.Cells["colQuantityToRehost"].Value = alreadySelected.PartialQuantity.ToString();
                            row.Cells["colSelectForRehost"].Value = true;
                            break;
                        }
                    }
                }
            }

            gridSelect.CellValueChanged += gridSelect_CellValueChanged;
        }

		#endregion
    }
}
