using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// A text cell whose editing control has a browse button; the button hands the current text
    /// to BrowseHandler and puts what it returns in the cell.
    /// </summary>
    public class DataGridTextBrowseCell : DataGridViewTextBoxCell
    {
        /// <summary>Called with the cell's text; returns the new text.</summary>
        public Func<string, string> BrowseHandler { get; set; }

        public override Type EditType
        {
            get { return typeof(DataGridTextBrowseEditingControl); }
        }

        public override object Clone()
        {
            DataGridTextBrowseCell cell = (DataGridTextBrowseCell)base.Clone();
            cell.BrowseHandler = BrowseHandler;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridTextBrowseEditingControl control = DataGridView.EditingControl as DataGridTextBrowseEditingControl;
            if (control != null)
            {
                control.BrowseHandler = BrowseHandler;
            }
        }
    }

    /// <summary>
    /// The editing control of DataGridTextBrowseCell: a text box with a "..." button at its right.
    /// </summary>
    public class DataGridTextBrowseEditingControl : DataGridViewTextBoxEditingControl
    {
        private readonly Button buttonBrowse = new Button();

        public DataGridTextBrowseEditingControl()
        {
            buttonBrowse.Text = "...";
            buttonBrowse.Dock = DockStyle.Right;
            buttonBrowse.Width = 24;
            buttonBrowse.Cursor = Cursors.Default;
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Click += buttonBrowse_Click;
            Controls.Add(buttonBrowse);
        }

        internal Func<string, string> BrowseHandler { get; set; }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (BrowseHandler == null)
                return;

            string text = BrowseHandler(Text);
            if (text != null && text != Text)
            {
                Text = text;
                EditingControlValueChanged = true;
                if (EditingControlDataGridView != null)
                {
                    EditingControlDataGridView.NotifyCurrentCellDirty(true);
                }
            }
        }
    }

    /// <summary>
    /// A check box cell that is always checked and cannot be changed.
    /// </summary>
    public class DataGridViewAlwaysCheckedCell : DataGridViewCheckBoxCell
    {
        public DataGridViewAlwaysCheckedCell()
        {
            Value = true;
            ReadOnly = true;
        }

        protected override object GetValue(int rowIndex)
        {
            return true;
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            return base.SetValue(rowIndex, true);
        }
    }
}
