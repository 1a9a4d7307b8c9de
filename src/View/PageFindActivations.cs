/*
 * Shows the selected search-path entries in an upper grid and activation rows in a lower grid, and
 * keeps the page in step with notifications from NotificationCenter. The constructor fills the
 * path grid from the handler's current search path and subscribes five handlers, which Dispose
 * unregisters. A path change rebuilds the path grid and asks the handler for the status of each
 * selected server; later status notifications put error text on the matching path row. Refresh
 * notifications drive the progress bar, while the button and link clicks go to the action handler
 * or open modal dialogs. When the page becomes active, it also shows any pending auto-renewal
 * notices once, then acknowledges them and has them deleted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageFindActivations : PageBase
    {
        #region local data
        /// <summary>
        /// Upper bound on renewals listed one by one in the prompt built by PageDidBecomeActive;
        /// any beyond it are summarized by a count.
        /// </summary>
        const int maxActivationAcknowledged = 10;
        /// <summary>
        /// Signature used to re-post UpdatePath onto the control's own thread through BeginInvoke.
        /// </summary>
        private delegate void UpdatePathDelegate(FTACommon.PathList searchPath);
        #endregion

        #region Constructor & Destructor
        public PageFindActivations(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();

            // Fills the path grid and requests server statuses before any SearchPathDidChange
            // arrives, so the page shows the current path at once.
            UpdatePath(actionHandler.SearchPath);

            NotificationCenter.AddObserver(OnFeatureListRefreshUpdate, "FeatureListRefreshUpdate");
            NotificationCenter.AddObserver(OnFeatureListRefreshBegin, "FeatureListRefreshBegin");
            NotificationCenter.AddObserver(OnFeatureListRefreshEnd, "FeatureListRefreshEnd");
            NotificationCenter.AddObserver(OnSearchPathDidChange, "SearchPathDidChange");
            NotificationCenter.AddObserver(OnUpdateServerStatus, "ServerStatusUpdate");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes the AddObserver registrations made in the constructor.
                NotificationCenter.RemoveObserver(this);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region UI action handlers
        /// <summary>
        /// Write-only switch the caller uses to enable or disable the Refresh button.
        /// </summary>
        public bool RefreshButtonEnable
        {
            set { buttonRefresh.Enabled = value; }
        }

        private void UpdatePath(FTACommon.PathList searchPath)
        {
            // When called off the UI thread, the call is queued on the control's thread without
            // waiting and this call returns at once, since grid rows may only be changed on the
            // thread that owns the control.
            if (InvokeRequired)
            {
                BeginInvoke(new UpdatePathDelegate(this.UpdatePath), new object[] { searchPath });
                return;
            }

            dataGridViewPaths.SuspendLayout();
            // The grid is rebuilt from scratch with only selected elements, in path order; target
            // counts rows added so far, so each insert lands at the end. For example, A selected,
            // B not, C selected gives A at row 0 and C at row 1.
            dataGridViewPaths.Rows.Clear();
            int target = 0;
            foreach (FTACommon.PathElement node in searchPath)
            {
                if (node.Selected)
                {
                    dataGridViewPaths.Rows.Insert(target, 1);
                    dataGridViewPaths.Rows[target].Cells["colPathPath"].Value = node.Text;
                    ++target;
                }
            }
            dataGridViewPaths.ResumeLayout();

            // Clearing the rows dropped any earlier error text, so each rebuild asks again for
            // server statuses, whose answers come back through OnUpdateServerStatus.
            UpdateServerStatus(searchPath);
        }

        private void OnSearchPathDidChange(object sender, NotificationEventArgs e)
        {
            try
            {
                // A missing value or one that is not a PathList leaves the grid as it is;
                // exceptions are only traced and do not leave this handler.
                FTACommon.PathList searchPath = e["SearchPath"] as FTACommon.PathList;
                if (searchPath == null)
                    return;
                this.UpdatePath(searchPath);
            }
            catch (Exception exc)
            {
                Tracer.TraceCritical("PageFindAvailable.OnSearchPathDidChange exception: ", exc.Message);
            }
        }

        private void UpdateServerStatus(FTACommon.PathList searchPath)
        {
            foreach(FTACommon.PathElement node in searchPath)
            {
                if (node.Selected && node is FTACommon.PathElementServer)
                {
                    actionHandler.RequestServerStatusUpdate(node.Text);
                }
            }
        }

        private void OnUpdateServerStatus(object sender, NotificationEventArgs e)
        {
            Tracer.TraceVerbose("PageFindActivations.OnUpdateServerStatus rec'd server {0}, status {1}",
                e["ServerName"], e["Status"]);
            // Rows are matched by the exact text of the path cell against the notified ServerName,
            // and the break means only the first matching row is updated.
            foreach(DataGridViewRow row in dataGridViewPaths.Rows)
            {
                string updatedServer = e["ServerName"] as string;
                string pathEntry = row.Cells["colPathPath"].Value as string;
                Tracer.TraceVerbose("PageFindActivations.OnUpdateServerStatus [checking grid row {0}]", pathEntry);
                if (updatedServer == pathEntry)
                {
                    Tracer.TraceVerbose("PageFindActivations.OnUpdateServerStatus found {0} in grid", updatedServer);
                    string errString = string.Empty;
                    // Status values not listed here fall to default and leave errString empty, and
                    // an empty ErrorText removes any error mark the row had before.
                    switch ((ServerStatusEventArgs.StatusValue)e["Status"])
                    {
                        case ServerStatusEventArgs.StatusValue.fnpNeedsUpdate:
                            errString = Strings.ServerStatusNeedsUpdate;
                            break;
                        case ServerStatusEventArgs.StatusValue.fnpshellError:
                            errString = Strings.ServerStatusGeneralFailure;
                            break;
                        case ServerStatusEventArgs.StatusValue.fnpUnresponsive:
                            errString = Strings.ServerStatusFnpUnresponsive;
                            break;
                        case ServerStatusEventArgs.StatusValue.fnpUnresponsiveCmUnresponsive:
                            errString = Strings.ServerStatusBothUnresponsive;
                            break;
                        case ServerStatusEventArgs.StatusValue.cm51UnresponsiveCmCheckConfig:
                            errString = Strings.ServerStatusCmCheckConfig;
                            break;
                        case ServerStatusEventArgs.StatusValue.fnpUnresponsiveCmCheckConfig:
                            errString = Strings.ServerStatusFnpUnresponsiveCmCheckConfig;
                            break;
                        case ServerStatusEventArgs.StatusValue.cm51Unresponsive:
                            errString = Strings.ServerStatusCmUnresponsive;
                            break;
                        default:
                            break;
                    }
                    Tracer.TraceVerbose("PageFindActivations.OnUpdateServerStatus setting ErrorText for {0} to \"{1}\"",
                        e["ServerName"], errString);
                    row.ErrorText = errString;
                    break;
                }
            }
        }

        private void OnFeatureListRefreshUpdate(object sender, NotificationEventArgs e)
        {
            try
            {
                // Values outside 0 to 100 are dropped, so 150 leaves the bar at its last value; a
                // missing key or a value that is not an int throws and is swallowed by the empty
                // catch.
                int perc = (int)e["PercentDone"];
                if (perc >= 0 && perc <= 100)
                    progressBar.Value = perc;
            }
            catch
            {}
        }

        private void OnFeatureListRefreshBegin(object sender, NotificationEventArgs e)
        {
            // Reset before showing so a new refresh does not start with the bar at the previous
            // run's final value.
            progressBar.Value = 0;
            progressBar.Visible = true;
        }

        private void OnFeatureListRefreshEnd(object sender, NotificationEventArgs e)
        {
            progressBar.Visible = false;
        }

        /// <summary>
        /// Exposes the activations grid for filling from outside; a row's Tag must hold an
        /// FTACore.FeatureInfo for its InUse or Borrowed link to open a dialog.
        /// </summary>
        public CustomDataGrid DataGridActivations
        {
            get { return dataGridViewActivations; }
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleFindAvailableActivations;
            }
        }
        public override PageID GetPageID
        {
            get
            {
                return PageID.FindAvailableActivations;
            }
        }

        public override void PageDidBecomeActive()
        {
            // Show the Change Server button if this machine has server privs
            linkPathUpdate.Visible = FTACore.Security.Allows.ModifyingSearchPath;
            // Statuses are requested again each time the page is shown, so the path rows' error
            // text is renewed.
            UpdateServerStatus(actionHandler.SearchPath);
            // Each entry is used as a string array with at least two items: item 1 is shown first
            // on its line and item 0 after a tab, and both are passed to RehostFnp.
            List<string[]> renewals = AppPreference.SharedInstance.GetAutoRenewalNotifications();
            if (renewals.Count != 0)
            {
                List<RefreshInfo> refreshList = new List<RefreshInfo>();
                string message = Strings.AutoRenewNotificationPrompt + "\n";
                int renewalCount = 0;
                foreach (string[] renewal in renewals)
                {
                    // With 13 entries, counts 0 to 9 add ten lines, count 10 appends the summary
                    // text with 13 - 10 = 3, and counts 11 and 12 add no text; every entry, shown
                    // or not, still gets a RefreshInfo.
                    if(renewalCount < maxActivationAcknowledged)
                    {
                        message += "    " + renewal[1] + "\t" + renewal[0] + "\n";
                    }
                    else if (renewalCount == maxActivationAcknowledged)
                    {
                        message += string.Format(Strings.AutoRenewNotificationMoreRenewals, (renewals.Count - maxActivationAcknowledged));
                    }
                    ++renewalCount;
                    RehostFnp rf = new RehostFnp(renewal[0], "", renewal[1], 0, 0, null, null, null, 0u, "0", 0u, null, null, true);
                    RefreshInfo ri = new RefreshInfo(rf);
                    refreshList.Add(ri);
                }
                // The modal box blocks until dismissed, so every entry is acknowledged and the
                // handler is asked to delete the stored notifications only after the user has
                // closed the prompt.
                MessageBox.Show(message);
                foreach (RefreshInfo ri in refreshList)
                    ri.AcknowledgeRenewal();

                actionHandler.DeleteAutoRenewalNotifications();
            }
        }
        #endregion

        #region UI Action Handling
        private void linkPathUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The page reads no result from the dialog; the path grid is rebuilt only when a
            // SearchPathDidChange notification arrives.
            using (DialogSearchPath dlg = new DialogSearchPath(actionHandler))
            {
                dlg.ShowDialog(this);
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // The page shows refresh progress only through the FeatureListRefresh notifications
            // handled above.
            actionHandler.OnFeatureRefreshRequested();
        }

        private void dataGridViewActivations_SelectionChanged(object sender, EventArgs e)
        {
            // We want the actual mouse-click to select the row. Then we'll clear the selection
            // because we don't want the user to see the selection of the row. This is because
            // we have the trick with text-over-button in the "InUse" column.
            dataGridViewActivations.ClearSelection();
        }

        private void dataGridViewPaths_SelectionChanged(object sender, EventArgs e)
        {
            // We want the actual mouse-click to select the row. Then we'll clear the selection
            // because we don't want the user to see the selection of the row.
            dataGridViewPaths.ClearSelection();
        }

        private void dataGridViewActivations_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report RowIndex -1; clicks on cells that are not link cells, or on rows
            // without a FeatureInfo in Tag, are ignored.
            if(e.RowIndex < 0)
                return;

            if(!(dataGridViewActivations.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewLinkCell))
                return;

            string colName = dataGridViewActivations.Columns[e.ColumnIndex].Name;
            FTACore.FeatureInfo feature = dataGridViewActivations.Rows[e.RowIndex].Tag as FTACore.FeatureInfo;
            if(feature == null)
                return;

            // Only the InUse and Borrowed columns open a detail dialog; a link cell in any other
            // column does nothing.
            if(colName == "colActInUse")
            {
                using DialogInUseDetail dlg = new DialogInUseDetail(actionHandler, feature);
                dlg.ShowDialog(this);
            }
            else if(colName == "colActBorrowed")
            {
                using DialogBorrowDetail dlg = new DialogBorrowDetail(actionHandler, feature);
                dlg.ShowDialog(this);
            }
        }

        private void OnSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Columns other than the two below keep the grid's default comparison because Handled
            // stays false; the expiry and product version columns compare their cell text through
            // FeatureInfo helpers instead of plain string order.
            e.Handled = false;
            if(e.Column.Name.Equals("colActExpires"))
            {
                e.SortResult = FTACore.FeatureInfo.CompareExpiryStrings(e.CellValue1.ToString(), e.CellValue2.ToString());
                e.Handled = true;
            }
            else if(e.Column.Name.Equals("colProductVersion"))
            {
                e.SortResult = FTACore.FeatureInfo.CompareVersionStrings(e.CellValue1.ToString(), e.CellValue2.ToString());
                e.Handled = true;
            }
        }
        #endregion
    }
}
