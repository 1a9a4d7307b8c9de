/*
 * Lists the local bindings in a grid and writes the ones the user ticks to a data file when the
 * step is approved. Each row has a selection check box, an editable name, and a read-only host ID
 * and description. Becoming active asks the action handler for a refresh. The "BindingsUpdated"
 * notification then delivers a BindingCollection under "LocalBindings", and OnBindingsRefreshed
 * rebuilds the rows while keeping earlier ticks by host ID. Ticking a box is committed at once and
 * posts "NextStepEnableUpdated", so the stepper re-reads IsNextStepEnabled. Names typed in the
 * grid are copied back into the collection by host ID before it is written or the collection
 * dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageGetBindings : PageBaseStepper
    {
        /// <summary>
        /// Set only by OnBindingsRefreshed, and null until a refresh delivers a collection; the
        /// methods that enumerate it rely on that refresh having happened.
        /// </summary>
        private BindingCollection bindings;
        /// <summary>
        /// Stays true until the first rebuild finishes. That first fill ticks CodeMeter bindings
        /// instead of restoring saved choices.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Holds each row's check state, captured just before every rebuild so a refresh keeps the
        /// user's ticks. Entries are never removed, so a host ID that disappears and later returns
        /// gets its old state back.
        /// </summary>
        private Dictionary<string, bool> bindingSelections = new Dictionary<string, bool>();
        /// <summary>
        /// When true, Next requires exactly one ticked row, as checked by ValidateSelectedRows.
        /// </summary>
        private bool allowOnlyOneSelectedBinding;

        /// <summary>
        /// Registers for refreshes right after the controls exist, and Dispose removes the
        /// observer. Single-selection mode hides the collection button and label3, and swaps the
        /// text of label2.
        /// </summary>
        public PageGetBindings(PageBase parentPage, IUserActionHandler actionHandler, bool allowOnlyOneSelectedBinding) : base(parentPage, actionHandler)
        {
            InitializeComponent();
            NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
            this.allowOnlyOneSelectedBinding = allowOnlyOneSelectedBinding;
            if (allowOnlyOneSelectedBinding)
            {
                buttonShowCollection.Visible = false;
                label3.Visible = false;
                label2.Text = Strings.BorrowByFileGetBindingsLabel;
            }
        }

        /// <summary>
        /// Unregistering from NotificationCenter first keeps later "BindingsUpdated" posts from
        /// reaching this page once it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NotificationCenter.RemoveObserver(this);
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region TitleBarBase overrides
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetBindings; }
        }
        #endregion

        #region PageBase overrides
        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationStepGetBindings; }
        }

        /// <summary>
        /// Only requests the refresh. The grid is filled later, when OnBindingsRefreshed receives
        /// the notification.
        /// </summary>
        public override void PageDidBecomeActive()
        {
            actionHandler.OnBindingRefreshRequest();
        }
        #endregion

        #region PageBaseStepper overrides
        /// <summary>
        /// In multi mode this is true as soon as any row is ticked, and an empty grid gives false.
        /// Single mode calls ValidateSelectedRows, which also resets the error marks on the rows.
        /// </summary>
        public override bool IsNextStepEnabled
        {
            get
            {
                if (!allowOnlyOneSelectedBinding)
                {
                    foreach (DataGridViewRow row in dataGridBindings.Rows)
                    {
                        // The direct cast relies on OnBindingsRefreshed always storing a bool in
                        // this cell.
                        if ((bool)row.Cells["colSelected"].Value)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return ValidateSelectedRows();
            }
        }

        /// <summary>
        /// Rows whose Tag is not a BindingInfo are skipped. An empty name cell becomes an empty
        /// string rather than null.
        /// </summary>
        private void UpdateBindingNames()
        {
            foreach (DataGridViewRow row in dataGridBindings.Rows)
            {
                BindingInfo bindingInfo = row.Tag as BindingInfo;
                if (bindingInfo == null)
                {
                    continue;
                }
                object name = row.Cells["colName"].Value;
                string userDefinedName = name != null ? name.ToString() : String.Empty;
                UpdateNameInBindings(userDefinedName, bindingInfo.HostID);
            }
        }

        /// <summary>
        /// Every entry in the full collection with this host ID gets the name, including entries
        /// the grid did not show.
        /// </summary>
        private void UpdateNameInBindings(string userDefinedName, string hostID)
        {
            foreach (BindingInfo bindingInfo in bindings.DefaultEnumerator)
            {
                if (bindingInfo.HostID.Equals(hostID))
                {
                    bindingInfo.Name = userDefinedName;
                }
            }
        }

        /// <summary>
        /// Names are pushed first so the file gets the edited names. Selected entries are then
        /// gathered from the full collection, so an entry is added once for each occurrence of its
        /// host ID. With nothing ticked it returns false and shows no message. A
        /// TransportFileException is shown as an error and keeps the user on this page.
        /// </summary>
        public override bool NavigateToNextPageApproved()
        {
            UpdateBindingNames();
            BindingCollection bindingsToWriteOntTheFile = new BindingCollection();
            int countOfSelectedBindings = 0;
            foreach (BindingInfo bindingInfo in bindings.DefaultEnumerator)
            {
                if (BindingIsSelected(bindingInfo.HostID))
                {
                    bindingsToWriteOntTheFile.Add(bindingInfo);
                    countOfSelectedBindings++;
                }
            }
            if (countOfSelectedBindings > 0)
            {
                try
                {
                    actionHandler.OnWriteDataFile(bindingsToWriteOntTheFile);
                    return true;
                }
                catch (TransportFileException ex)
                {
                    MessageBox.Show(this, ex.Message, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }              
            }
            return false;
        }

        /// <summary>
        /// Returns the tick of the first row whose host ID cell matches. A binding with no row, for
        /// example one the chosen enumerator left out, counts as not selected.
        /// </summary>
        private bool BindingIsSelected(string binding)
        {
            foreach (DataGridViewRow row in dataGridBindings.Rows)
            {
                if (row.Cells["colBinding"].Value.ToString() == binding)
                {
                    return (bool)(row.Cells["colSelected"].Value);
                }
            }
            return false;
        }
        #endregion


        /// <summary>
        /// Ticks are saved before the rows are cleared. If the notification carries no
        /// BindingCollection, the grid is left as it was but bindings becomes null.
        /// </summary>
        private void OnBindingsRefreshed(object sender, NotificationEventArgs e)
        {
            for (int i = 0; i < dataGridBindings.Rows.Count; i++)
            {
                DataGridViewRow row = dataGridBindings.Rows[i];
                bool selected = (bool)row.Cells["colSelected"].Value;
                bindingSelections[(string)row.Cells["colBinding"].Value] = selected;
            }

            bindings = e["LocalBindings"] as BindingCollection;
            if (bindings == null)
            {
                return;
            }

            dataGridBindings.SuspendLayout();
            try
            {
                dataGridBindings.Rows.Clear();
                IEnumerable<BindingInfo> enumerator = null;
                // Under a BorrowByFileSetup parent only universal CodeMeter bindings are listed;
                // otherwise CodeMeter duplicates are left out.
                if (parentPage.GetPageID == PageID.BorrowByFileSetup)
                {
                    enumerator = bindings.UniversalCodeMeterEnumerator;
                }
                else
                {
                    enumerator = bindings.DefaultEnumeratorWithoutCMDuplicates;
                }
                foreach (BindingInfo bindingInfo in enumerator)
                {
                    int index = dataGridBindings.Rows.Add();
                    DataGridViewRow row = dataGridBindings.Rows[index];
                    row.Tag = bindingInfo;

                    row.Cells["colBinding"].Value = bindingInfo.HostID;
                    row.Cells["colDescription"].Value = bindingInfo.Description;
                    row.Cells["colName"].Value = bindingInfo.Name;
                    DataGridViewCheckBoxCell checkBoxCell = row.Cells["colSelected"] as DataGridViewCheckBoxCell;
                    if (checkBoxCell != null)
                    {
                        if (firstTime)
                        {
                            if (bindingInfo.BindingType == BindingTypeCode.CodeMeter)
                            {
                                checkBoxCell.Value = true;
                            }
                            else
                            {
                                checkBoxCell.Value = false;
                            }
                        }
                        else
                        {
                            // Host IDs not seen before start unticked.
                            if (bindingSelections.ContainsKey(bindingInfo.HostID))
                            {
                                checkBoxCell.Value = bindingSelections[bindingInfo.HostID];
                            }
                            else
                            {
                                checkBoxCell.Value = false;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Only a cell with an editing control can be refreshed: Mono throws for a check box.
                if (dataGridBindings.EditingControl != null)
                    dataGridBindings.RefreshEdit();
                // Runs even if filling the grid throws, so layout always resumes and later
                // refreshes always restore saved ticks.
                dataGridBindings.ResumeLayout(true);
                firstTime = false;
            }
        }

        /// <summary>
        /// Pushes the grid names into the bindings, then reads the data file and shows its contents
        /// in a modal dialog. A TransportFileException raised by either step becomes an error
        /// message.
        /// </summary>
        private void buttonShowCollection_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateBindingNames();
                BindingCollection collection = actionHandler.OnReadDataFile(false);
                using DialogBindingCollection dialogBindingCollection = new DialogBindingCollection(actionHandler.OnGetDataFileSpec(), collection);
                dialogBindingCollection.ShowDialog();
            }
            catch (TransportFileException ex)
            {
                MessageBox.Show(this, ex.Message, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A check box raises CellValueChanged only after its edit is committed. Committing while
        /// the cell is dirty makes each click count at once, without leaving the cell.
        /// </summary>
        private void dataGridBindings_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!(dataGridBindings.CurrentCell is DataGridViewCheckBoxCell))
            {
                return;
            }
            if (dataGridBindings.IsCurrentCellDirty)
            {
                dataGridBindings.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Header clicks (row index -1) and cells that are not check boxes are ignored.
        /// ValidateSelectedRows is called to refresh the error marks, and any exception here is
        /// discarded.
        /// </summary>
        private void dataGridBindings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                {
                    return;
                }
                if (!(dataGridBindings.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewCheckBoxCell))
                {
                    return;
                }
                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
                ValidateSelectedRows();
            }
            catch { }
        }

        /// <summary>
        /// With AutoSize off, the name editor does not size its height from its font, so it stays
        /// within the cell.
        /// </summary>
        private void dataGridBindings_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is TextBoxBase)
            {
                (e.Control as TextBoxBase).AutoSize = false;
            }
        }

        /// <summary>
        /// All error marks are cleared first. The first ticked row is accepted, and each later
        /// ticked row gets an error. Example: rows 1 and 3 ticked means row 3 is marked and the
        /// result is false; no rows ticked also gives false. A null value counts as unticked. In
        /// multi mode the result is always true.
        /// </summary>
        private bool ValidateSelectedRows()
        {
            if (allowOnlyOneSelectedBinding)
            {
                bool selected = false;
                bool error = false;
                foreach (DataGridViewRow row in dataGridBindings.Rows)
                {
                    row.ErrorText = "";
                    if ((row.Cells["colSelected"].Value as bool?) == true)
                    {
                        if (!selected)
                        {
                            selected = true;
                        }
                        else
                        {
                            error = true;
                            row.ErrorText = Strings.BorrowByFileSelectMultipleBindings;
                        }
                    }
                }
                return selected && !error;
            }
            return true;
        }
    }
}
