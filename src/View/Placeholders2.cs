using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class ProgressFormBase : Form
    {
        public bool IsFormLoaded { get { return true; } }
        public bool IsCanceled { get { return false; } }
        public void ReportProgress(string message, int done, int total) { }
        public void UpdateProgress(string message) { }
        public void AddResultAsync(string result) { }
        public void ThreadSafeClose() { }
    }
    public class ProgressForm : ProgressFormBase { public ProgressForm(string caption) { } }
    public class ProgressFormIndeterminate : ProgressFormBase { public ProgressFormIndeterminate(string caption, string status) { } }
    public class StepEventArgs : EventArgs { public int StepIndex { get; set; } }
    public class StepButton : Control
    {
        public StepButton(int stepIndex, string text, Image activeImage, Image inactiveImage) { }
        public event EventHandler<StepEventArgs> StepClick;
        public void Activate() { StepClick?.Invoke(this, null); }
        public void Deactivate() { }
    }
    public class DataGridTextBrowseCell : DataGridViewTextBoxCell { public Func<string, string> BrowseHandler { get; set; } }
    public class DataGridTextBrowseEditingControl : DataGridViewTextBoxEditingControl { }
    public class DataGridViewAlwaysCheckedCell : DataGridViewCheckBoxCell { }
    public class RichTextBoxPrintCtrl : RichTextBox { public int Print(int a, int b, System.Drawing.Printing.PrintPageEventArgs e) { return b; } }
}
