/*
 * Extends the Windows Forms grid with a fixed look, colour-coded row states, a multi-select
 * checkbox column with a tri-state header, and workarounds for Mono's grid. The constructor sets
 * the styling once, and getter-only new properties hide those settings from the designer.
 * SetRowState writes colours that GetRowState reads back, so the colours are the only record of a
 * row's state. The checkbox column is picked in OnColumnAdded. Mouse down or Space snapshots the
 * selection, a content click copies the clicked value into that snapshot, a header click sets
 * every editable box, and header painting draws the combined state.
 */
using System;
using TorvaZa.SolviTo.FTACore;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class CustomDataGrid : DataGridView
    {
        /// <summary>
        /// Computed by GetCheckboxHeaderState from the editable cells of the checkbox column; Mix
        /// means at least one checked and one unchecked.
        /// </summary>
        private enum CheckboxHeaderState
        {
            Unchecked,
            Checked,
            Mix
        }

        /// <summary>
        /// Assigned only in OnColumnAdded, and only while still null, so the first qualifying
        /// column keeps the role; while it is null every checkbox handler returns early.
        /// </summary>
        private DataGridViewColumn checkboxColumn;
        private bool checkboxMultiSelectEnable = true;
        /// <summary>
        /// Snapshot of the selection taken by RememberSelectedCells before the base mouse-down or
        /// key handling changes it; OnCellContentClick reselects these cells and copies the clicked
        /// value into them.
        /// </summary>
        private List<DataGridViewCell> formerlySelectedCells = new List<DataGridViewCell>();
        /// <summary>
        /// Last value passed on by OnCellValueChanged for each cell; the weak table drops an entry
        /// once its cell is collected, and the box lets a null value be stored and updated in
        /// place.
        /// </summary>
        private readonly ConditionalWeakTable<DataGridViewCell, StrongBox<object>> reportedValues = new ConditionalWeakTable<DataGridViewCell, StrongBox<object>>();

        public enum RowState
        {
            Normal = 0,
            Deemphasized,
            Disabled
        }
        /// <summary>
        /// GetRowState identifies states by comparing against these colours, so the setters and the
        /// reader must use the same values.
        /// </summary>
        private static Color DeemphasizedRowForeColor = Color.Gray;
        private static Color NormalRowForeColor = Color.Black;
        private static Color DisabledRowBackColor = Color.LightGray;

        /// <summary>
        /// Deemphasized sets only the fore colour and Disabled only the back colour; Normal resets
        /// both.
        /// </summary>
        public static void SetRowState(DataGridViewRow row, RowState state)
        {
            // A row switched from Disabled to Deemphasized keeps its light grey back colour, and
            // GetRowState then reports Deemphasized because it tests the fore colour first.
            switch (state)
            {
                case RowState.Deemphasized:
                    row.DefaultCellStyle.ForeColor = DeemphasizedRowForeColor;
                    break;
                case RowState.Disabled:
                    row.DefaultCellStyle.BackColor = DisabledRowBackColor;
                    break;
                default:
                    row.DefaultCellStyle.ForeColor = NormalRowForeColor;
                    row.DefaultCellStyle.BackColor = Color.Empty;
                    break;
            }
        }

        /// <summary>
        /// For example, a row with a gray fore colour and a light grey back colour is reported as
        /// Deemphasized; any colours other than these two give Normal.
        /// </summary>
        public static RowState GetRowState(DataGridViewRow row)
        {
            if (DeemphasizedRowForeColor == row.DefaultCellStyle.ForeColor)
                return RowState.Deemphasized;
            else if (DisabledRowBackColor == row.DefaultCellStyle.BackColor)
                return RowState.Disabled;
            else
                return RowState.Normal;
        }

        /// <summary>
        /// Read-only cells are also skipped by the header state count, the header toggle and the
        /// multi-select copy, so a disabled row takes no part in them.
        /// </summary>
        public static void DisableRow(DataGridViewRow row)
        {
            SetRowState(row, RowState.Disabled);
            foreach (DataGridViewCell cell in row.Cells)
            {
                cell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Sets the cell's own style rather than the row default, so GetRowState does not see it
        /// and the back colour is left as it is.
        /// </summary>
        public static void SetCellState(DataGridViewCell cell, bool isReadOnly)
        {
            if (isReadOnly)
                cell.Style.ForeColor = DeemphasizedRowForeColor;
            else
                cell.Style.ForeColor = NormalRowForeColor;
            cell.ReadOnly = isReadOnly;
        }

        public CustomDataGrid()
        {
            DataGridViewCellStyle newStyle = new DataGridViewCellStyle();

            // Change the background of the alternating rows.
            newStyle.BackColor = Color.LightYellow;

            // Setting these defaults means designer doesn't need to configure them ever.
            base.AllowUserToResizeRows = false;
            DefaultCellStyle.ForeColor = NormalRowForeColor;
            base.AlternatingRowsDefaultCellStyle = newStyle;
            base.BackgroundColor = Color.WhiteSmoke;
            base.BorderStyle = BorderStyle.None;
            base.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            base.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            base.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            base.GridColor = Color.LightGray;
            SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            base.EditMode = DataGridViewEditMode.EditOnEnter;
            base.AllowUserToAddRows = false;
            base.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            // Mono makes the form's binding context when a bound combo box cell is first edited,
            // and a grid that takes it rebinds and moves its current cell in the middle of that
            // edit, which leaves the combo box showing its items' type name.
            base.BindingContext = new BindingContext();
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Gets or sets the multi-select checkbox support. Enabled by default. Changing this property after columns have been added to the DataGridView will have no effect.")]
        public bool CheckboxMultiSelectEnable
        {
            get { return checkboxMultiSelectEnable; }
            set { checkboxMultiSelectEnable = value; }
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // With multi-select on, the first column whose cell type is exactly
            // DataGridViewCheckBoxCell (not a subclass) becomes the checkbox column.
            if (checkboxMultiSelectEnable && checkboxColumn == null &&
                typeof(DataGridViewCheckBoxCell) == e.Column.CellType)
            {
                checkboxColumn = e.Column;
            }
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// Mono inserts a cell assigned to <c>row.Cells[column]</c> instead of replacing the cell
        /// there. The displaced cell is dropped, so that each column keeps one cell.
        /// </summary>
        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            // The base runs first, then each new row's cell collection is hooked for the Mono
            // duplicate-cell case. Current values are seeded so that a later set to the same value
            // is filtered out; for example, a cell added with null ignores a later set to null but
            // passes a set to "5".
            base.OnRowsAdded(e);
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                Rows[i].Cells.CollectionChanged += OnRowCellsChanged;
                foreach (DataGridViewCell cell in Rows[i].Cells)
                    reportedValues.GetOrCreateValue(cell).Value = cell.Value;
            }
        }

        /// <summary>
        /// Mono raises CellValueChanged whenever a value is set, even to the value the cell holds,
        /// so only a value that differs from the one last reported is passed on. A check box in
        /// edit mode takes the value set as its editing value, which Mono would otherwise write back
        /// when the cell is left. A column sized to its contents is laid out again when a value no
        /// longer fits, as Mono sizes it when a row is added, before its cells are set.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            // Header cells, with an index of -1, skip the filter and go straight to the base.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
                // A cell not seen in OnRowsAdded, such as one assigned later, gets a new box
                // holding null, so a first set to null is dropped.
                StrongBox<object> reported = reportedValues.GetOrCreateValue(cell);
                // Returning here also skips base.OnCellValueChanged, so CellValueChanged
                // subscribers never see a repeat; for example, setting "3" on a cell that was last
                // reported as "3" raises nothing.
                if (Equals(reported.Value, cell.Value)) return;
                reported.Value = cell.Value;

                IDataGridViewEditingCell editingCell = cell as IDataGridViewEditingCell;
                if (null != editingCell && cell.IsInEditMode)
                    editingCell.PrepareEditingCellForEdit(false);

                DataGridViewAutoSizeColumnMode sizeMode = cell.OwningColumn.InheritedAutoSizeMode;
                // The range between ColumnHeader and Fill covers the content-based modes (all
                // cells or displayed cells, with or without the header). Layout runs only when the
                // content is wider than the column, so columns grow here but are never shrunk.
                if (sizeMode > DataGridViewAutoSizeColumnMode.ColumnHeader && sizeMode < DataGridViewAutoSizeColumnMode.Fill &&
                    cell.PreferredSize.Width > cell.OwningColumn.Width)
                    PerformLayout();
            }
            base.OnCellValueChanged(e);
        }

        /// <summary>
        /// Mono's combo box editing control raises no dirty-state change when an item is chosen, so
        /// the choice is committed at once, as a clicked check box is. Bound to a data source, it
        /// opens on its first item, so it is set to the cell's value.
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // The base runs first, so EditingControlShowing subscribers see the control before its
            // selection is changed.
            base.OnEditingControlShowing(e);
            ComboBox comboBox = e.Control as ComboBox;
            if (null != comboBox)
            {
                // Matched on the displayed text; for example, a cell showing "Blue" with items Red
                // and Blue selects index 1. FindStringExact returns -1 when no item matches, and
                // the control then keeps its own selection.
                int shown = comboBox.FindStringExact(Convert.ToString(CurrentCell.FormattedValue));
                if (shown >= 0)
                    comboBox.SelectedIndex = shown;
                // The grid reuses one editing control, so the handler is removed before it is added.
                comboBox.SelectionChangeCommitted -= OnComboBoxChoice;
                comboBox.SelectionChangeCommitted += OnComboBoxChoice;
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised for a user's choice, not for the SelectedIndex set in
        /// OnEditingControlShowing, so that set does not commit anything.
        /// </summary>
        private void OnComboBoxChoice(object sender, EventArgs e)
        {
            CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void OnRowCellsChanged(object sender, CollectionChangeEventArgs e)
        {
            DataGridViewCellCollection cells = sender as DataGridViewCellCollection;
            DataGridViewCell added = e.Element as DataGridViewCell;
            // A count above ColumnCount marks the Mono insert; in a normal add the counts are
            // equal and nothing is removed.
            if (e.Action == CollectionChangeAction.Add && cells != null && added != null && cells.Count > ColumnCount)
            {
                // The displaced cell sits just after the inserted one. For example, with 5
                // columns, assigning a cell to column 2 gives 6 cells with the old cell at index
                // 3, which is removed.
                cells.RemoveAt(added.ColumnIndex + 1);
            }
        }

        /// <summary>
        /// The snapshot is cleared for any action in the checkbox column, but it is refilled only
        /// when the target cell is already selected. Clicking an unselected box therefore leaves it
        /// empty, and only that box changes.
        /// </summary>
        private void RememberSelectedCells(int columnIndex, int rowIndex)
        {
            if (columnIndex != checkboxColumn.Index) return;
            formerlySelectedCells.Clear();
            if (!Rows[rowIndex].Cells[columnIndex].Selected) return;
            foreach (DataGridViewCell selectedCell in SelectedCells)
                formerlySelectedCells.Add(selectedCell);
        }

        /// <summary>
        /// For a column-header press, the early return still runs the finally block; errors are
        /// traced and dropped, so the base handler always runs.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (null != checkboxColumn)
                {
                    if (e.RowIndex < 0) return;
                    RememberSelectedCells(e.ColumnIndex, e.RowIndex);
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose(ex.Message);
            }
            finally
            {
                base.OnCellMouseDown(e);
            }
        }
        /// <summary>
        /// Space is marked handled in any column once a checkbox column exists. The snapshot is
        /// taken only for the checkbox column; with no current cell the address is (-1,-1) and
        /// RememberSelectedCells returns at once.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                if (null == checkboxColumn) return;
                if (e.KeyCode != Keys.Space) return;
                Point currentCellAddress = this.CurrentCellAddress;
                RememberSelectedCells(currentCellAddress.X, currentCellAddress.Y);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose(ex.Message);
            }
            finally
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Unlike the other overrides, the base runs first and is outside the error handling. The
        /// commit must come before the value is read at the checkbox step, so that the copy uses
        /// the new state.
        /// </summary>
        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            try
            {
                base.OnCellContentClick(e);

                // Mono toggles a clicked check box only in its editing value and raises no
                // CurrentCellDirtyStateChanged, so the toggle is committed here.
                IDataGridViewEditingCell toggled = CurrentCell as DataGridViewCheckBoxCell;
                if (null != toggled && toggled.EditingCellValueChanged)
                    CommitEdit(DataGridViewDataErrorContexts.Commit);

                if (null == checkboxColumn) return;
                if (e.RowIndex < 0) return;
                if (e.ColumnIndex != checkboxColumn.Index) return;
                // For example, with three selected boxes and the middle one clicked from false to
                // true, the commit makes it true and the other two become true unless they are
                // read-only.
                object beingChecked = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                foreach (DataGridViewCell selectedCell in formerlySelectedCells)
                {
                    selectedCell.Selected = true;
                    if (typeof(DataGridViewCheckBoxCell) == selectedCell.GetType() && selectedCell.ColumnIndex == e.ColumnIndex)
                    {
                        // Only the clicked column's checkbox cells take its value, and read-only
                        // ones keep theirs; the selection is restored on every remembered cell
                        // whatever its type.
                        if (!selectedCell.ReadOnly)
                            selectedCell.Value = beingChecked;
                    }
                }

                // Repainted after the copy so the header image follows the new mix of values.
                InvalidateCheckboxHeader();
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose(ex.Message);
            }
        }

        /// <summary>
        /// Each replay runs the commit and copy steps of OnCellContentClick, including its base
        /// call, so CellContentClick subscribers are raised twice here.
        /// </summary>
        protected override void OnCellContentDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentDoubleClick(e);
            if (null != checkboxColumn && e.ColumnIndex == checkboxColumn.Index)
            {
                OnCellContentClick(e);
                OnCellContentClick(e);
            }
        }

        /// <summary>
        /// Read-only cells are ignored, and the loop stops at the first sign of a mix. An empty
        /// grid, or one with only read-only cells, gives Unchecked.
        /// </summary>
        private CheckboxHeaderState GetCheckboxHeaderState()
        {
            if (null == checkboxColumn) return CheckboxHeaderState.Unchecked;
            int checkCount = 0, uncheckCount = 0;
            foreach (DataGridViewRow row in Rows)
            {
                DataGridViewCell cell = row.Cells[checkboxColumn.Index];
                if (cell.ReadOnly) continue;
                // Null and false both count as unchecked; for example, values true, null give Mix
                // on the second row.
                if (true == (bool?)(cell.Value)) ++checkCount;
                else ++uncheckCount;
                if (checkCount > 0 && uncheckCount > 0)
                    return CheckboxHeaderState.Mix;
            }
            if (checkCount > 0) return CheckboxHeaderState.Checked;
            return CheckboxHeaderState.Unchecked;
        }

        private void AdvanceCheckboxHeaderState()
        {
            if (null == checkboxColumn) return;
            // The target is false only when every editable box is checked, so Unchecked and Mix
            // both lead to checking all boxes.
            bool targetValue = GetCheckboxHeaderState() != CheckboxHeaderState.Checked;
            foreach (DataGridViewRow row in Rows)
            {
                DataGridViewCell cell = row.Cells[checkboxColumn.Index];
                if (cell.ReadOnly) continue;
                // Null is read as false, so a null cell is written only when the target is true.
                // Each changed cell is made current first; CurrentCell is cleared after the loop,
                // so the grid is left with no current cell.
                if ((null != cell.Value && (bool)cell.Value) != targetValue)
                {
                    this.CurrentCell = cell;
                    cell.Value = targetValue;
                }
            }
            this.CurrentCell = null;
        }

        /// <summary>
        /// A header click has a row index below zero. The finally block runs the base handler
        /// whether or not the toggle fails.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (null != checkboxColumn)
                {
                    if (e.RowIndex < 0 && e.ColumnIndex == checkboxColumn.Index)
                    {
                        AdvanceCheckboxHeaderState();
                        InvalidateCheckboxHeader();
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose(ex.Message);
            }
            finally
            {
                base.OnColumnHeaderMouseClick(e);
            }
        }

        /// <summary>
        /// Needs a non-null checkboxColumn; both callers check it before calling.
        /// </summary>
        private void InvalidateCheckboxHeader()
        {
            DataGridViewHeaderCell cell = Columns[checkboxColumn.Index].HeaderCell;
            InvalidateCell(cell);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (null == checkboxColumn) return;
                if (e.RowIndex >= 0) return;
                if (e.ColumnIndex != checkboxColumn.Index) return;
                // A header with text gets default painting; the image is drawn only on an empty
                // header.
                if (!string.IsNullOrEmpty(Columns[checkboxColumn.Index].HeaderCell.Value as string)) return;
                e.PaintBackground(e.CellBounds, true);
                switch (GetCheckboxHeaderState())
                {
                    case CheckboxHeaderState.Unchecked:
                        DrawHeaderCheckbox("CheckboxUnchecked.png", e);
                        break;
                    case CheckboxHeaderState.Checked:
                        DrawHeaderCheckbox("CheckboxChecked.png", e);
                        break;
                    case CheckboxHeaderState.Mix:
                        DrawHeaderCheckbox("CheckboxMix.png", e);
                        break;
                    default:
                        break;
                }
                // Handled keeps the grid from painting its own header content over the image. It
                // is set only after drawing, so a drawing error leaves it unset.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose(ex.Message);
            }
            finally
            {
                base.OnCellPainting(e);
            }
        }

        /// <summary>
        /// Reads the embedded image again on every paint. A missing resource makes the bitmap
        /// creation throw, and OnCellPainting catches it.
        /// </summary>
        private static void DrawHeaderCheckbox(string imageName, DataGridViewCellPaintingEventArgs e)
        {
            using System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("TorvaZa.SolviTo.FTAManager.View.{0}", imageName));
            using Bitmap img = new Bitmap(stream);
            // At 96 dpi the image is drawn at its pixel size. Centring example: a 60x24 cell and a
            // 13x13 image give x = Left + 47/2 - 1 = Left + 22 and y = Top + 11/2 - 1 = Top + 4,
            // using integer division.
            img.SetResolution(96, 96);
            int x = e.CellBounds.Left + (e.CellBounds.Width - img.Width) / 2 - 1;
            int y = e.CellBounds.Top + (e.CellBounds.Height - img.Height) / 2 - 1;
            e.Graphics.DrawImage(img, x, y);
        }

        /// <summary>
        /// These getter-only properties hide the base setters from the designer and from code that
        /// holds a CustomDataGrid; code that holds a DataGridView reference still reaches the base
        /// setters.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool AllowUserToAddRows
        {
            get { return base.AllowUserToAddRows; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewClipboardCopyMode ClipboardCopyMode
        {
            get { return base.ClipboardCopyMode; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewEditMode EditMode
        {
            get { 
                return base.EditMode; 
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color GridColor
        {
            get { return base.GridColor; }
        }

        // New DataGridView Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
        {
            get { return base.ColumnHeadersHeightSizeMode; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewRowHeadersWidthSizeMode RowHeadersWidthSizeMode
        {
            get { return base.RowHeadersWidthSizeMode; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCellBorderStyle CellBorderStyle
        {
            get { return base.CellBorderStyle; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color BackgroundColor
        {
            get { return base.BackgroundColor; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool AllowUserToResizeRows
        {
            get { return base.AllowUserToResizeRows; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCellStyle AlternatingRowsDefaultCellStyle
        {
            get { return base.AlternatingRowsDefaultCellStyle; }
        }
    }
}
