/*
 * Shows the outcome of activation requests as a grid, one row per request from the action handler,
 * and lets the user print, open the destination folder or follow a per-row link. The grid and the
 * list of completed requests are rebuilt each time the page becomes active, and leaving the page
 * resets the handler's request list. Link cells carry an Action in their Tag, which
 * SetLocationColumn sets and the cell-click handler runs.
 */
using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageShowDownloads : PageBaseStepper
    {
        /// <summary>
        /// Holds the requests that got activations without a query error. PageDidBecomeActive fills
        /// it and the Print button prints it, so it is null until the page has been active once.
        /// </summary>
        private ActRequestList completedActivationList;

        public PageShowDownloads(PageBase parentPage,
                                 IUserActionHandler actionHandler) :
            base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetNewActStep4; }
        }

        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationStep4; }
        }

        public override void PageDidBecomeActive()
        {
            this.ClearHistory();

            dataGridDownloads.Rows.Clear();

            completedActivationList = new ActRequestList();

            foreach (ActRequest request in actionHandler.OnGetActivationRequestList())
            {
                if (String.IsNullOrEmpty(request.queryErrorMessage) &&
                    (request.numberRequest > 0) &&
                    (request.success == eActReqSuccess.GotIt))
                {
                    completedActivationList.Add(request);
                }

                int index = dataGridDownloads.Rows.Add();

                DataGridViewRow row = dataGridDownloads.Rows[index];

                // Later checks overwrite the error text, so the last matching case wins: first no
                // activations available or none requested, then a query error, then a failed
                // acknowledgement.
                if (request.numberAvail == 0)
                {
                    row.ErrorText = Strings.QuerySaysNoActivationsRemaining;
                    CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                }
                else if (request.numberRequest == 0)
                {
                    row.ErrorText = Strings.NoRequestedActivations;
                    CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                }

                if (!String.IsNullOrEmpty(request.queryErrorMessage))
                {
                    row.ErrorText = request.queryErrorMessage;
                    CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                }

                row.Cells[colProduct.Name].Value =       request.productDesc;
                row.Cells[colSerialNumber.Name].Value =  request.serial;
                row.Cells[colBinding.Name].Value =       request.hostid;
                if (request.success == eActReqSuccess.GotIt)
                {
                    // Quantity shows the requested count only when the request succeeded; a failed
                    // acknowledgement below sets it back to 0.
                    row.Cells[colQty.Name].Value = request.numberRequest.ToString();
                }
                else
                {
                    row.Cells[colQty.Name].Value = "0";
                }

                if (request.acknowledgeStatus != null &&
                    ! request.acknowledgeStatus.Success)
                {
                    row.Cells[colQty.Name].Value = "0";
                    // Only the first acknowledgement error message is shown.
                    row.ErrorText = request.acknowledgeStatus.ErrorMessages[0];
                    CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
                }
				row.Cells["colEarliestVersion"].Value = (request.SelectedProductVersionItem != null) ? request.SelectedProductVersionItem.ProductVersion : string.Empty;
                // Rows with nothing requested get no location content.
                if (request.numberRequest > 0)
                {
                    SetLocationColumn(row.Cells[colLocation.Name], request);
                }
            }
        }

        public override bool PageDidBecomeInactive()
        {
            actionHandler.OnResetActivationRequestList();
            return true;
        }

        private void buttonBrowseActivationDirectory_Click(object sender, EventArgs e)
        {
            actionHandler.OnBrowseDirectory(this, actionHandler.GetActivationFileDestination());
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            ActivationPrinter printer = new ActivationPrinter(Strings.PrintDocActivationsDownloaded, richTextCompletion);

            printer.Print(completedActivationList);
        }

        /// <summary>
        /// Fills a location cell and stores in its Tag the Action to run on click, but only when
        /// the request got activations and its acknowledgement is absent or succeeded; otherwise
        /// the cell is blanked. A local host that is neither FlexNet nor CodeMeter leaves the cell
        /// untouched.
        /// </summary>
        private void SetLocationColumn(DataGridViewCell locationCell, ActRequest request)
        {
            // Hyperlink out to the directory only if it got one or more activations downloaded on this machine
            if ((request.success == eActReqSuccess.GotIt) &&
                (request.acknowledgeStatus == null || request.acknowledgeStatus.Success))
            {
                if ((request.HostID.AsFlexNet != null) ||
                    !request.HostID.IsLocal)
                {
                    // Shows the first three characters of the destination and then the file name,
                    // so destination C:\Act with file a.bin shows C:\...\a.bin; Destination needs
                    // at least three characters.
                    locationCell.Value = String.Format("{0}...\\{1}", request.Destination.Substring(0, 3), request.filename);
                    // The lambda captures request, so a later click opens that request's own
                    // destination.
                    locationCell.Tag = new Action(() =>
                    {
                        actionHandler.OnBrowseDirectory(this, request.Destination);
                    });
                }
                else if (request.HostID.AsCodeMeter != null)
                {
                    locationCell.Value = request.HostID.Description;
                    locationCell.Tag = new Action(() =>
                    {
                        actionHandler.OnCMWebAdmin();
                    });
                }
            }
            else
            {
                locationCell.Value = "";
            }
        }

        private void dataGridDownloads_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks outside the location column, or on cells with no Action in their Tag, do
            // nothing.
            if (e.ColumnIndex == dataGridDownloads.Columns["colLocation"].Index)
            {
                Action act = dataGridDownloads[e.ColumnIndex, e.RowIndex].Tag as Action;
                if (act != null)
                {
                    act();
                }
            }
        }
    }
}
