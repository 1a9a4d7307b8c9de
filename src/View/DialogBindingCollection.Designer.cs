using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class DialogBindingCollection : Form
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelPrompt;
        private CustomDataGrid dataGridBindings;
        private Button buttonOK;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colBinding;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewTextBoxColumn colBlank;

        public DialogBindingCollection(string fileSpec, TorvaZa.SolviTo.FTACore.BindingCollection bindings)
        {
            this.InitializeComponent();

            if (this.labelPrompt.Text.Contains("{0}"))
            {
                this.labelPrompt.Text = String.Format(this.labelPrompt.Text, fileSpec);
            }

            foreach (TorvaZa.SolviTo.FTACore.BindingInfo binding in bindings.DefaultEnumeratorWithoutCMDuplicates)
            {
                int rowIndex = this.dataGridBindings.Rows.Add();
                DataGridViewRow row = this.dataGridBindings.Rows[rowIndex];
                row.Cells["colName"].Value = binding.Name;
                row.Cells["colBinding"].Value = binding.HostID;
                row.Cells["colDescription"].Value = binding.Description;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogBindingCollection));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.dataGridBindings = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridBindings, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.labelPrompt.Name = "labelPrompt";
            // 
            // dataGridBindings
            // 
            this.dataGridBindings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colBinding,
            this.colDescription,
            this.colBlank});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridBindings.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridBindings, "dataGridBindings");
            this.dataGridBindings.Name = "dataGridBindings";
            this.dataGridBindings.ReadOnly = true;
            this.dataGridBindings.RowHeadersVisible = false;
            this.dataGridBindings.StandardTab = true;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colBinding
            // 
            this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            // 
            // DialogBindingCollection
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogBindingCollection";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
