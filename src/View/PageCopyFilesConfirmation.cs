/*
 * Wizard page that lists the files from the action handler's MoveFileResults whose result value is
 * null or empty. The grid is rebuilt from those results each time the page becomes active.
 */
namespace TorvaZa.SolviTo.FTAManager.View
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Presenter;

    public class PageCopyFilesConfirmation : PageBaseStepper
    {
        public PageCopyFilesConfirmation(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleCopyFilesConfirmation; }
        }

        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationCopyFilesConfirmation; }
        }

        public override void PageDidBecomeActive()
        {
            // Clearing first stops repeated visits to the page from adding the same rows again.
            dataGridFiles.Rows.Clear();

            Dictionary<string, string> results = actionHandler.MoveFileResults;

            foreach (string file in results.Keys)
            {
                // Only entries with an empty result get a row. For example, given {"a.lic": "",
                // "b.lic": "some text"}, only a.lic is listed.
                if (string.IsNullOrEmpty(results[file]))
                {
                    int newRow = dataGridFiles.Rows.Add();
                    // The cell is looked up by column name, so this string must match colFile.Name
                    // set in InitializeComponent.
                    dataGridFiles.Rows[newRow].Cells["colFile"].Value = file;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PageCopyFilesConfirmation));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.dataGridFiles = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanelOuter.SuspendLayout();
            this.tableLayoutPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.dataGridFiles, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tableLayoutPanelButtons
            // 
            resources.ApplyResources(this.tableLayoutPanelButtons, "tableLayoutPanelButtons");
            this.tableLayoutPanelButtons.Controls.Add(this.flowLayoutPanelUpperButtonsLeft, 0, 0);
            this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            // 
            // flowLayoutPanelUpperButtonsLeft
            // 
            resources.ApplyResources(this.flowLayoutPanelUpperButtonsLeft, "flowLayoutPanelUpperButtonsLeft");
            this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
            // 
            // dataGridFiles
            // 
            this.dataGridFiles.AllowUserToDeleteRows = false;
            this.dataGridFiles.ColumnHeadersVisible = false;
            this.dataGridFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFile});
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridFiles.DefaultCellStyle = dataGridViewCellStyle;
            resources.ApplyResources(this.dataGridFiles, "dataGridFiles");
            this.dataGridFiles.Name = "dataGridFiles";
            this.dataGridFiles.ReadOnly = true;
            this.dataGridFiles.StandardTab = true;
            // 
            // colFile
            // 
            this.colFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colFile, "colFile");
            this.colFile.Name = "colFile";
            this.colFile.ReadOnly = true;
            // 
            // PageCopyFilesConfirmation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Controls.Add(this.tableLayoutPanelButtons);
            this.Name = "PageCopyFilesConfirmation";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            this.tableLayoutPanelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridFiles)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        private CustomDataGrid dataGridFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFile;
    }
}
