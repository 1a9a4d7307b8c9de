using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Creates a new instance of <see cref="DialogSearchPath"/> class that implements the 
    /// form dialog for configuring SolviTo Activation Search paths.
    /// </summary>
    ///
    public partial class DialogSearchPath : Form
    {
        /// <summary>The action handler.</summary>
        private IUserActionHandler actionHandler;

        /// <summary>The search path being edited.</summary>
        private PathList workingPath;

        /// <summary>Initializes a new instance of the <see cref="DialogSearchPath"/> class.</summary>
        ///
        /// <param name="actionHandler">The action handler.</param>
        ///

        public DialogSearchPath(IUserActionHandler actionHandler)
        {
            this.actionHandler = actionHandler;

            this.InitializeComponent();

            // The prompt text is filled with the local activation folder so the user sees the
            // folder that entries would merge into.
            string mergeString = string.Format(Strings.MergeToDefaultPrompt, actionHandler.LocalActivationFolder);
            this.labelMergeInset.Text = mergeString;

            this.UpdatePath(actionHandler.SearchPath);

            // Registered before the first validation so that a search path change arriving while
            // the dialog is open rebuilds the grid. Dispose and buttonSave_Click remove this
            // observer.
            NotificationCenter.AddObserver(OnSearchPathDidChange, "SearchPathDidChange");

            this.ValidateDataGridView();


        }


        /// <summary>
        /// Release resources
        /// </summary>
        ///
        /// <param name="disposing">If true, dispose all resources.</param>
        ///
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops notifications from reaching a disposed form.
                NotificationCenter.RemoveObserver(this);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Browses for server.
        /// </summary>
        ///
        /// <param name="initialServer">The initial server.</param>
        ///
        /// <returns>
        /// The chosen server.
        /// </returns>
        ///
        private string BrowseForServer(string initialServer)
        {
            NetworkBrowser nb = new NetworkBrowser();
            string path = nb.ChooseServer(this);
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }
            else
            {
                // A cancelled or empty browse keeps the cell's current value.
                return initialServer;
            }
        }

        /// <summary>
        /// Updates the path at index.
        /// </summary>
        ///
        /// <param name="index">Zero-based index of the.</param>
        /// <param name="item">The item.</param>
        ///
        public void UpdateAtIndex(int index, PathElement item)
        {
            dataGridViewPaths.Rows[index].Cells["colPathSelected"].Value = item.Selected;
            dataGridViewPaths.Rows[index].Cells["colPathPath"].Value = item.Text;

            // Keep the client Path Element on the row
            dataGridViewPaths.Rows[index].Tag = item;

            // For local adding/removing paths it is not allowed to modify local default path
            if (item.IsLocalDefault)
            {
                DataGridViewAlwaysCheckedCell dataGridViewCell = new DataGridViewAlwaysCheckedCell();
                // The local default row gets a checkbox cell that stays checked. The row is made
                // read-only so it cannot be unticked, edited or deleted.
                dataGridViewPaths.Rows[index].Cells["colPathSelected"] = dataGridViewCell;
                dataGridViewPaths.Rows[index].Cells["colPathPath"].ReadOnly = true;
                dataGridViewPaths.Rows[index].ReadOnly = true;
            }
        }

        /// <summary>
        /// Inserts at at index.
        /// </summary>
        ///
        /// <param name="rowIndex">Zero-based index of the row.</param>
        /// <param name="columnIndex">Zero-based index of the column.</param>
        /// <param name="item">The item.</param>
        ///
        public void InsertAtIndex(int rowIndex, int columnIndex, PathElement item)
        {
            // Add a new row into the data grid
            dataGridViewPaths.Rows.Insert(rowIndex, 1);

            // Use custom browsable cells
            DataGridTextBrowseCell dataGridViewCell = new DataGridTextBrowseCell();
            dataGridViewCell.BrowseHandler = BrowseForServer;
            dataGridViewPaths.Rows[rowIndex].Cells["colPathPath"] = dataGridViewCell;

            // The browse cell must be installed before the values are written, or they would go
            // into the default text cell that is then replaced.
            UpdateAtIndex(rowIndex, item);
            
            // Setting the current cell raises CurrentCellChanged, which refreshes the button
            // states for the new row.
            dataGridViewPaths.CurrentCell = dataGridViewPaths.Rows[rowIndex].Cells[columnIndex];
        }

        /// <summary>
        /// Updates the path.
        /// </summary>
        ///
        /// <param name="searchPath">The search path.</param>
        ///
        private void UpdatePath(PathList searchPath)
        {
            if (InvokeRequired)
            {
                // Notifications can arrive off the UI thread, and the grid may only be touched on
                // the thread that created it, so the call is re-posted there and this invocation
                // stops.
                BeginInvoke(new Action<PathList>(UpdatePath), searchPath);
                return;
            }

            // Everything below assumes that grid row i shows workingPath[i] and carries that same
            // element in its Tag. Add, delete and move all keep the list and the grid in step to
            // preserve this.
            workingPath = searchPath;

            dataGridViewPaths.SuspendLayout();
            
            // Reset the grid
            dataGridViewPaths.Rows.Clear();

            // Add rows to the grid
            int r = 0;
            foreach (PathElement pathElement in workingPath)
            {
                InsertAtIndex(r, 0, pathElement);
                r++;
            }

            // Make sure the first row is the Current Row
            if (0 < dataGridViewPaths.Rows.Count)
            {
                // Rebuilding leaves the current cell on the last inserted row. Resetting it to row
                // 0 starts the user at the top.
                dataGridViewPaths.CurrentCell = dataGridViewPaths.Rows[0].Cells["colPathPath"];
            }

            dataGridViewPaths.ResumeLayout();
        }

        /// <summary>
        /// Callback, called when the search path changed.
        /// </summary>
        ///
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information to send to registered event handlers. </param>
        ///
        private void OnSearchPathDidChange(object sender, NotificationEventArgs e)
        {
            try  // must not allow exceptions to propagate past event handler boundaries!!
            {
                // Update the UI
                PathList pl = e["SearchPath"] as PathList;
                if (pl == null)
                {
                    return;
                }
                UpdatePath(pl);
            }
            catch (Exception ex)
            {
                Tracer.TraceCritical("PageFindAvailable.OnSearchPathDidChange exception: ", ex.Message);
            }
        }

        /// <summary>
        /// Is the search path valid
        /// </summary>
        private bool IsFreeOfErrors()
        {
            foreach (DataGridViewRow row in dataGridViewPaths.Rows)
            {
                // Any row with error text, including duplicate and local-server flags, blocks
                // saving.
                if (!string.IsNullOrEmpty(row.ErrorText))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates the states.
        /// </summary>
        ///
        private void UpdateStates()
        {
            bool atFirstRow = false;
            bool atLastRow = false;
            DataGridViewRow row = dataGridViewPaths.CurrentRow;
            if (null != row && 0 < dataGridViewPaths.Rows.Count)
            {
                atFirstRow = row.Index == 0;
                // With a single row, index 0 is both first and last, so Up and Down are both
                // disabled.
                atLastRow = row.Index >= dataGridViewPaths.Rows.Count - 1;


                // A read-only path cell marks the local default entry, which may never be deleted.
                buttonDelete.Enabled = !row.Cells["colPathPath"].ReadOnly && Security.Allows.ModifyingSearchPath;
            }
            else
            {
                buttonDelete.Enabled = false;
            }

            buttonUp.Enabled = !atFirstRow && Security.Allows.ModifyingSearchPath;
            buttonDown.Enabled = !atLastRow && Security.Allows.ModifyingSearchPath;
            buttonAdd.Enabled = Security.Allows.ModifyingSearchPath;

            bool errorsExist = !IsFreeOfErrors();
            // Both button pairs are kept in step; only one pair is visible at a time.
            buttonSave1.Enabled = !errorsExist;
            buttonSave2.Enabled = !errorsExist;

            // This asks the saved search path, not workingPath, so the merge panel and the choice
            // between the two Save/Cancel pairs reflect the stored state, not unsaved edits.
            bool pathIsLocalDefault = actionHandler.SearchPath.IsLocalPathJustDefault();

            // Show/hide merge button panel based on the current search path
            this.panelMergeInset.Visible = !pathIsLocalDefault;

            // Show/hide Save/Cancel buttons based on the current search path
            this.buttonSave1.Visible = pathIsLocalDefault;
            this.buttonCancel1.Visible = pathIsLocalDefault;
            this.buttonSave2.Visible = !pathIsLocalDefault;
            this.buttonCancel2.Visible = !pathIsLocalDefault;
        }

        /// <summary>
        /// Event handler for add path button event.
        /// </summary>
        ///

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Check actions availability
            if (!Security.Allows.ModifyingSearchPath)
            {
                return;
            }

            PathElementServer newPath = new PathElementServer();
            // A new server entry is appended unticked.
            newPath.Selected = false;  // Defaulting to not selected because no meaningul value can be assigned by local user for a server.
            workingPath.Add(newPath);

            int columnIndex = dataGridViewPaths.Columns.IndexOf(dataGridViewPaths.Columns["colPathPath"]);
            // The element was appended to the list, so its row index is Count - 1. For example,
            // with 3 entries already present, the new row goes in at index 3.
            InsertAtIndex(workingPath.Count - 1, columnIndex, newPath);
            
            // Passing true selects all cell text, so the user can type the server name straight
            // away.
            dataGridViewPaths.BeginEdit(true);
        }

        /// <summary>
        /// Handles the delete button click event.
        /// </summary>
        ///
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Check actions availability
            if (!Security.Allows.ModifyingSearchPath)
            {
                return;
            }

            DataGridViewRow currentRow = dataGridViewPaths.CurrentRow;
            if (currentRow == null)
            {
                return;
            }
            PathElement element = currentRow.Tag as PathElement;
            if (null == element)
            {
                return;
            }

            // RemovePath changes only the list. The grid row has to be removed here with the same
            // index to keep the two aligned.
            int index = RemovePath(element);
            if (0 <= index)
            {
                dataGridViewPaths.Rows.RemoveAt(index);
                this.ValidateDataGridView();
            }
        }

        private int RemovePath(PathElement element)
        {
            if(null == element)
            {
                return -1;
            }

            // if path isn't empty, prompt user
            if (!string.IsNullOrEmpty(element.Text))
            {
                string warningMsg = string.Format(Strings.DeletePathElementWarning, element.Text);
                // Button2 makes No the default, so pressing Enter does not delete an entry. Empty
                // entries are removed without asking.
                if (MessageBox.Show(this, warningMsg, Strings.DeletePathElementWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return -1;
                }
            }

            // Takes the first element in list order that compares equal to the one in the row.
            int index = workingPath.FindIndex(other =>
            {
                return other == element;
            });

            if (0 > index)
            {
                // A negative index tells the caller not to touch the grid.
                return -1;  // not found
            }
            
            // Remove element from list but not UI
            workingPath.RemoveAt(index);

            return index;
        }

        /// <summary>
        /// Event handler for up button event.
        /// </summary>
        ///

        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Check actions availability
            if (!Security.Allows.ModifyingSearchPath)
            {
                return;
            }
            
            PathElement selectedClientPathElement = GetSelectedClientPathElement();

            try
            {
                if (null == selectedClientPathElement)
                {
                    return;
                }

                int index = workingPath.FindIndex(other =>
                {
                    return other == selectedClientPathElement;
                });

                // Is it already the first element?
                if (1 > index)
                {
                    return;
                }

                // Remove the element from the list and the grid
                workingPath.RemoveAt(index);
                // The row is removed and rebuilt at its new position rather than swapping cell
                // values, so its Tag and custom cells move with it.
                dataGridViewPaths.Rows.RemoveAt(index);

                // Add the element at index-1 and the grid
                workingPath.Insert(index - 1, selectedClientPathElement);
                // Keeps the caret in the same column after the move.
                InsertAtIndex(index - 1, dataGridViewPaths.CurrentCell.ColumnIndex, selectedClientPathElement);

                // Validate the new row's contents
                ValidateRow(dataGridViewPaths.Rows[index - 1]);
            }
            finally
            {
                // Update the button state to reflect the new position of the selected element
                UpdateStates();
            }
        }

        /// <summary>
        /// Event handler for down button event.
        /// </summary>
        ///

        private void buttonDown_Click(object sender, EventArgs e)
        {
            // Check actions availability
            if (!Security.Allows.ModifyingSearchPath)
            {
                return;
            }
            
            PathElement selectedClientPathElement = GetSelectedClientPathElement();

            try
            {
                if (null == selectedClientPathElement)
                {
                    return;
                }

                int index = workingPath.FindIndex(other =>
                {
                    return other == selectedClientPathElement;
                });

                // Is current element invalid?
                if (0 > index)
                {
                    return;
                }

                // Is it already the last element?
                if (index >= workingPath.Count - 1)
                {
                    // The last element cannot move further down. Count - 1 is its index.
                    return;
                }

                // Remove the element from the list and the grid
                workingPath.RemoveAt(index);
                // The same remove-then-insert order as in buttonUp_Click keeps list and grid
                // indices identical at every step.
                dataGridViewPaths.Rows.RemoveAt(index);

                // Add the element at index+1 and the grid 
                workingPath.Insert(index + 1, selectedClientPathElement);
                InsertAtIndex(index + 1, dataGridViewPaths.CurrentCell.ColumnIndex, selectedClientPathElement);

                // Validate the new row's contents
                ValidateRow(dataGridViewPaths.Rows[index + 1]);
            }
            finally
            {
                // Update the button state to reflect the new position of the selected element
                UpdateStates();
            }
        }

        /// <summary>
        /// Event handler for search path cell validated events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        ///
        private void dataGridViewPaths_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Both this and CellValueChanged commit the row, so an edit reaches the model whether
            // the cell is left or its value changes.
            CommitChanges(e.RowIndex);
        }

        /// <summary>
        /// Event handler for search path that commits changes valueChanged events.
        /// </summary>
        ///
        /// <param name="rowIndex">Zero-based index of the row.</param>
        ///
        private void CommitChanges(int rowIndex)
        {
            // CommitChanges writes grid contents into the PathElement stored in the row's Tag,
            // then revalidates and refreshes the buttons.
            DataGridViewRow row = dataGridViewPaths.Rows[rowIndex];
            if (null == row)
            {
                return;
            }
            PathElement element = row.Tag as PathElement;
            if (null == element)
            {
                return; // nothing to do
            }
            DataGridViewCellCollection cells = row.Cells;
            if (null == cells)
            {
                return;  // nothing to do
            }
            DataGridViewCheckBoxCell cselect = cells["colPathSelected"] as DataGridViewCheckBoxCell;
            if (null == cselect)
            {
                return;  // nothing to do
            }

            // Save off the Path to the model and update the Select state
            try
            {
                string value = (cells["colPathPath"].Value as string);
                // Text is assigned only when it differs, to avoid setting an unchanged value on
                // the element.
                if (!(value.Equals(element.Text)))
                {
                    element.Text = value;
                }

                // Update Selection State
                element.Selected = (null != cselect && null != cselect.Value && (bool)(cselect.Value));
            }
            catch (Exception ex)
            {
                // Any exception while pushing the values into the element is shown as the row's
                // error instead of propagating. That error text also disables Save through
                // IsFreeOfErrors.
                row.ErrorText = ex.Message;

                // Toggle the selection state off and the field as not selectable
                element.Selected = false;
                // A row that failed to commit is unticked and locked, so it cannot stay active in
                // the path.
                cselect.Value = false;
                cselect.ReadOnly = true;
            }

            // Validation runs even after a failure, and it may replace the exception text with
            // validation text.
            ValidateRow(row);

            // Update button states
            UpdateStates();
        }

        /// <summary>
        /// Validates the given row rejecting invalid rows and clearing previous rejections
        /// if the have since been resolved.
        /// </summary>
        ///
        /// <param name="rowToValidate">The row to validate.</param>
        ///
        private void ValidateRow(DataGridViewRow rowToValidate)
        {
            string txt = rowToValidate.Cells["colPathPath"].Value as string;
            if (null == txt)
            {
                // A null cell value is validated as an empty string, so an empty or null cell goes
                // through the same validation path.
                txt = string.Empty;
            }

            PathElement pathElement = rowToValidate.Tag as PathElement;
            if (null == pathElement)
            {
                // Every row built by InsertAtIndex has a Tag, so reaching this point means a row
                // was added some other way.
                Tracer.TraceCritical("DialogSearchPath.ValidateRow: row's Tag property must be of type PathElement");
                return;
            }

            DataGridViewCheckBoxCell cell = rowToValidate.Cells["colPathSelected"] as DataGridViewCheckBoxCell;
            if (null == cell)
            {
                return;  // nothing to do
            }

            // Validate the properties
            PathElement.ValidationError error = pathElement.Validate(txt);

            // Adjust UI based on the validation
            if (PathElement.ValidationError.Ok == error)
            {
                // Check for local-ness
                if (pathElement.IsLocalServer())
                {
                    // this one is local


                    // Deselect it and disallow toggling
                    rowToValidate.ErrorText = Strings.SearchPathIsLocalServer;
                    // A local server entry is treated like an error: its row is unticked and
                    // locked.
                    cell.Value = false;
                    cell.ReadOnly = true;
                }
                else
                {
                    // Despite a technically correct path, let's check to see if 
                    // it is redundant with an existing path.
                    // The returned indices are grid/list positions of entries that duplicate this
                    // one. ProcessDuplicateRows treats the first as the one to keep.
                    List<int> foundIndicies = actionHandler.ValidateRowForDuplicates(pathElement, workingPath);
                    ProcessDuplicateRows(foundIndicies);
                }
            }
            else
            {
                // Any failed validation unticks and locks the row, which keeps invalid entries out
                // of the active path.
                rowToValidate.ErrorText = ErrorTextForValidationError(error);

                // Deselect it and disallow toggling
                cell.Value = false;
                cell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Given a list of row indexes, loop through and adjust/reset the
        /// UI for potentially duplicated/redundant path elements, pointing
        /// out the existence of duplcates gently.
        /// </summary>
        ///
        /// <param name="foundIndicies">The found indicies.</param>
        ///
        private void ProcessDuplicateRows(List<int> foundIndicies)
        {
            if (null != foundIndicies && 0 < foundIndicies.Count)
            {
                // The first occurrence is cleared of any earlier duplicate error and made tickable
                // again. This undoes a flag left from when it was itself the later copy.
                if (foundIndicies[0] < dataGridViewPaths.Rows.Count)
                {
                    DataGridViewRow firstRow = dataGridViewPaths.Rows[foundIndicies[0]];
                    DataGridViewCheckBoxCell firstCell = firstRow.Cells["colPathSelected"] as DataGridViewCheckBoxCell;
                    // ErrorText is cleared on the first match even when this row had no error
                    // before.
                    firstRow.ErrorText = string.Empty;
                    firstCell.ReadOnly = false;
                }

                for (int i = 1; i < foundIndicies.Count; ++i)
                {
                    // Deselect it and disallow toggling
                    DataGridViewRow row = dataGridViewPaths.Rows[foundIndicies[i]];
                    DataGridViewCheckBoxCell cell = row.Cells["colPathSelected"] as DataGridViewCheckBoxCell;
                    // Every later copy names the first two matches in its message. For example,
                    // with matches at rows 1, 4 and 6, rows 4 and 6 both cite the paths of rows 1
                    // and 4.
                    row.ErrorText = string.Format(Strings.SearchPathIsDuplicate, GetPathForRow(foundIndicies[0]), GetPathForRow(foundIndicies[1]));
                    cell.Value = false;
                    cell.ReadOnly = true;
                }
            }
        }

        
        private string GetPathForRow(int rowIndex)
        {
            // Returns an empty string for an index outside the grid or a row without a
            // PathElement, so message formatting never fails.
            string data = "";
            if (rowIndex >= 0 && rowIndex < dataGridViewPaths.Rows.Count)
            {
                var element = dataGridViewPaths.Rows[rowIndex].Tag as PathElement;
                if (element != null)
                {
                    data = element.Text;
                }
            }
            return data;
        }

        /// <summary>
        /// Error text for validation error.
        /// </summary>
        ///
        /// <param name="error">The error.</param>
        ///
        /// <returns>
        /// Error text for validation error.
        /// </returns>
        ///
        private string ErrorTextForValidationError(PathElement.ValidationError error)
        {
            switch (error)
            {
                case PathElement.ValidationError.None:
                    {
                        return Strings.PathValidationErrorNone;
                    }

                case PathElement.ValidationError.Null:
                    {
                        return Strings.PathValidationErrorNull;
                    }

                case PathElement.ValidationError.IllegalCharacters:
                    {
                        return Strings.PathValidationIllegalCharacters;
                    }

                case PathElement.ValidationError.IllegalPortNumber:
                    {
                        return Strings.PathValidationIllegalPortNumber;
                    }

                case PathElement.ValidationError.OverallPathTooLong:
                    {
                        return Strings.PathValidationOverallPathTooLong;
                    }

                case PathElement.ValidationError.OverallPathTooShort:
                    {
                        return Strings.PathValidationOverallPathTooShort;
                    }

                case PathElement.ValidationError.PathElementTooLong:
                    {
                        return Strings.PathValidationPathElementTooLong;
                    }

                case PathElement.ValidationError.PathElementTooShort:
                    {
                        return Strings.PathValidationPathElementTooShort;
                    }
                case PathElement.ValidationError.NotRootedByComputer:
                    {
                        return Strings.PathValidationNotRooted;
                    }
            }

            // Any enum value not listed above falls back to the generic message.
            return Strings.PathValidationUnknown;
        }

        /// <summary>
        /// Event handler for search path current cell dirty state changed events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        ///
        private void dataGridViewPaths_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewPaths.CurrentRow;
            if (null == row)
            {
                return;
            }

            ValidateRow(row);

            // Committing at once makes a checkbox click raise CellValueChanged now, instead of
            // when the user leaves the cell, so the model and the buttons update immediately.
            dataGridViewPaths.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Event handler for search path cell value changed events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        ///
        private void dataGridViewPaths_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                CommitChanges(e.RowIndex);
            }
        }

        /// <summary>
        /// Event handler for search path data error events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewDataErrorEventArgs"/> instance containing the event data.</param>
        ///

        private void dataGridViewPaths_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Gets the selected client path element.
        /// </summary>
        ///
        /// <returns>
        /// The selected client path element.
        /// </returns>
        ///
        public PathElement GetSelectedClientPathElement()
        {
            DataGridViewRow currentRow = dataGridViewPaths.CurrentRow;
            if (currentRow == null)
            {
                return null;
            }

            return currentRow.Tag as PathElement;
        }

        /// <summary>
        /// Event handler for search path current cell changed events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        ///
        private void dataGridViewPaths_CurrentCellChanged(object sender, EventArgs e)
        {
            this.UpdateStates();
        }

        /// <summary>
        /// Event handler for search path save button events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        ///
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The extra duplicate check runs only when server entries of both forms are present
            // (see AdditionalDuplicateValidationNeeded).
            if (AdditionalDuplicateValidationNeeded())
            {
                var duplicateRows = actionHandler.OnValidateSearchPathForDuplicates(workingPath);
                if (0 < duplicateRows.Count)
                {
                    foreach (var row in duplicateRows)
                    {
                        // Each entry is used only if both indices fall inside the grid, so an
                        // index outside the grid cannot throw here.
                        if (row.Count > 1 && row[0] >= 0 && row[0] < dataGridViewPaths.Rows.Count && row[1] >= 0 && row[1] < dataGridViewPaths.Rows.Count)
                        {
                            dataGridViewPaths.Rows[row[0]].ErrorText = string.Format(Strings.SearchPathIsDuplicate, GetPathForRow(row[0]), GetPathForRow(row[1]));
                        }
                    }

                    MessageBox.Show(Strings.DuplicateSearchPathFoundDialogMessage, Strings.DuplicateSearchPathFoundDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // Saving is refused while duplicates exist. The dialog stays open so the user
                    // can see the flagged rows.
                    return;
                }
            }

            // If the path change will require a server restart, warn the user,
            // restart if the user says to, return after setting the dialog result to cancel if they say no.
            if (actionHandler.SearchPath.WouldRequireServerRestart(workingPath))
            {
                using (DialogRestartWarning restartWarningDialog = new DialogRestartWarning())
                {
                    // The restart warning is modal to this dialog. Only Cancel aborts; any other
                    // result goes on to save.
                    var result = restartWarningDialog.ShowDialog(this);

                    if (DialogResult.Cancel == result)
                    {
                        // Don't want to save.
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
            }

            // Stop observing changes to the path.  Server restart will change it and the UI will care, but
            // we don't because we're about to apply the path that got us into this situation in the first place.
            NotificationCenter.RemoveObserver(this);

            // Save the circulated copy
            actionHandler.SaveSearchPath(workingPath);

            // We are done
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Check to see if we find one path saved as a string and another as a list, this is a common
        /// putting the system into a state where it can get confused as to duplicative or not.  Although
        /// this doesn't catch everything, it's hard to find the middle ground and do it accurately using
        /// only .Text, so we don't bother trying.  Path element type overrides equality as well.
        /// </summary>
        private bool AdditionalDuplicateValidationNeeded()
        {
            bool foundListStyle = false;
            bool foundStringStyle = false;
            foreach (var element in workingPath)
            {
                if(element is PathElementServer)
                {
                    // For example, "a.b.c.d" splits into 4 parts and counts as list style, while
                    // "a.b" splits into 2 and counts as string style. Only server elements are
                    // counted.
                    var pathAsRootedList = element.Text.Split('.');
                    if(3 < pathAsRootedList.Length)
                    {
                        foundListStyle = true;
                    }
                    else
                    {
                        foundStringStyle = true;
                    }
                }
            }
            return foundListStyle && foundStringStyle;
        }

        /// <summary>
        /// Event handler for search path cancel button events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        ///
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Just close the form and discard changes
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Event handler for search path form closing events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        ///
        private void DialogSearchPath_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The discard prompt is shown only when the dialog is not closing through a successful
            // save and workingPath differs from the saved path. Answering No cancels the close.
            if ((DialogResult != DialogResult.OK) &&                        // we're discarding the search path
                !actionHandler.SearchPath.IsEquivalent(workingPath) &&      // we've changed something
                MessageBox.Show(this,
                                Strings.PromptDiscardPathChanges,
                                Strings.Confirm,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                // Don't close the dialog
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Handles the merge button's click event.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">   The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonMerge_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this,
               string.Format(Strings.UpdateServerPathConfirm, actionHandler.LocalActivationFolder),
               Strings.UpdateServerPathCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            
            // The merge goes through the action handler. Any resulting path change comes back
            // through SearchPathDidChange, which reloads the grid.
            actionHandler.OnMergeLocalPathsToDefault();

            MessageBox.Show(this, Strings.UpdateServerPathSuccess,
                               Strings.UpdateServerPathCaption,
                               MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Event handler for search path load events.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        ///
        private void DialogSearchPath_Load(object sender, EventArgs e)
        {
            this.UpdateStates();
        }

        /// <summary>
        /// Event handler for handling a data grid view's row deletion.  Used when rows are deleted because
        /// the user deletes them.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event information <see cref="DataGridViewRowCancelEventArgs"/>.</param>
        private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // A read-only path cell marks the local default entry, and cancelling here stops the
            // grid from deleting it.
            if (e.Row.Cells["colPathPath"].ReadOnly)
            {
                // it is not allowed to remove local default path
                e.Cancel = true;
                return;
            }

            PathElement element = e.Row.Tag as PathElement;
            // Here the grid removes the row itself once the event is not cancelled, so only the
            // list is updated. A declined prompt or an element that is not found cancels the
            // deletion.
            int index = RemovePath(element);
            if (0 > index)
            {
                e.Cancel = true;
            }
            else
            {
                // Duplicate flags depend on the other rows, so removing one row can clear or shift
                // errors on the rest.
                ValidateDataGridView();
            }
        }

        /// <summary>
        /// Re/Validate all rows.
        /// </summary>
        ///
        private void ValidateDataGridView()
        {
            // Every row is revalidated because one row's duplicate status is set by validating
            // another.
            foreach (DataGridViewRow row in dataGridViewPaths.Rows)
            {
                ValidateRow(row);
            }

            this.UpdateStates();
        }

    }
}
