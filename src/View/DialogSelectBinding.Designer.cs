using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class DialogSelectBinding : Form
    {
        private Presenter.IUserActionHandler actionHandler;
        private readonly TorvaZa.SolviTo.FTACore.TechSupportedFlags techSupported;

        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tableLayoutPanel1;
        private Label labelPrompt;
        private CustomDataGrid dataGridBindings;
        private Panel panelButtons;
        private Button buttonImport;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colBinding;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewTextBoxColumn colBlank;
        private Button buttonCancel;
        private Button buttonSelect;

        /// <summary>
        /// Initializes a new isntance of DialogSelectBinding
        /// </summary>
        /// <param name="actionHandler">Action handler for triggering subscription based updates in the view model</param>
        /// <param name="bindingString">Binding to select by default</param>
        /// <param name="techSupported">Are RdP technologies supported by the selected product version</param>
        public DialogSelectBinding(Presenter.IUserActionHandler actionHandler, string bindingString, TorvaZa.SolviTo.FTACore.TechSupportedFlags techSupported)
        {
            this.InitializeComponent();

            this.actionHandler = actionHandler;
            this.techSupported = techSupported;

            Presenter.NotificationCenter.AddObserver(this.OnBindingsRefreshed, "BindingsUpdated");
            actionHandler.OnBindingRefreshRequest();

            // Always show the import button
            buttonImport.Visible = true;
            labelPrompt.Text = Strings.PromptSelectBindingWithImport;

            this.SetSelectedBinding(bindingString);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Presenter.NotificationCenter.RemoveObserver(this);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetSelectedBinding(string bindingString)
        {
            if (string.IsNullOrEmpty(bindingString))
            {
                // No binding requested: select the local computer binding
                foreach (DataGridViewRow row in this.dataGridBindings.Rows)
                {
                    BindingInfo binding = row.Tag as BindingInfo;
                    if (binding == null)
                    {
                        return;
                    }
                    if (binding.BindingType == BindingTypeCode.CodeMeterComputer)
                    {
                        this.dataGridBindings.CurrentCell = row.Cells["colBinding"];
                        return;
                    }
                }
                return;
            }

            foreach (DataGridViewRow row in this.dataGridBindings.Rows)
            {
                BindingInfo binding = row.Tag as BindingInfo;
                if (binding == null)
                {
                    return;
                }
                if (binding.IsDuplicateOf(bindingString))
                {
                    this.dataGridBindings.CurrentCell = row.Cells["colBinding"];
                    return;
                }
            }
        }

        private BindingInfo GetSelectedBinding()
        {
            if (this.dataGridBindings.SelectedRows.Count < 1)
            {
                return null;
            }

            if (string.IsNullOrEmpty(this.dataGridBindings.SelectedRows[0].ErrorText))
            {
                return this.dataGridBindings.SelectedRows[0].Tag as BindingInfo;
            }

            return null;
        }

        public BindingInfo SelectedBinding
        {
            get
            {
                if (DialogResult.Cancel == this.DialogResult)
                {
                    return null;
                }
                return this.GetSelectedBinding();
            }
        }

        private void AddRowWithBinding(BindingInfo binding, bool isLocal)
        {
            if (!binding.BindingSupportsProductVersionTechnology(this.techSupported))
            {
                return;
            }

            int rowIndex = this.dataGridBindings.Rows.Add();
            DataGridViewRow row = this.dataGridBindings.Rows[rowIndex];
            row.Tag = binding;
            row.Cells["colName"].Value = binding.Name;
            row.Cells["colBinding"].Value = binding.HostID;
            row.Cells["colDescription"].Value = binding.UnformattedDescription;

            if (isLocal && string.IsNullOrEmpty(binding.Name) && binding.BindingType == BindingTypeCode.CodeMeterComputer)
            {
                row.Cells["colName"].Value = Strings.ThisComputer;
            }
            else if (string.IsNullOrEmpty(binding.Name) && binding.BindingType == BindingTypeCode.CodeMeterDongle)
            {
                row.Cells["colName"].Value = Strings.UnnamedCmDongle;
            }

            if (string.IsNullOrEmpty(binding.HostID))
            {
                row.ErrorText = Strings.InvalidBindingForRow;
                CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
            }
            else if (!binding.BindingSupportsProductVersionTechnology(this.techSupported))
            {
                row.ErrorText = Strings.BindingNotSupportedForSelectedProductVersion;
            }
            else if (!isLocal && binding.IsLocal)
            {
                row.ErrorText = Strings.ImportLocalComputer;
            }
        }

        private void OnBindingsRefreshed(object sender, Presenter.NotificationEventArgs e)
        {
            bool anyNamed = false;
            BindingInfo previousSelection = this.GetSelectedBinding();
            this.dataGridBindings.Rows.Clear();

            BindingCollection localBindings = e["LocalBindings"] as BindingCollection;
            if (localBindings != null)
            {
                foreach (BindingInfo binding in localBindings.DefaultEnumerator)
                {
                    if (binding.BindingSupportsProductVersionTechnology(this.techSupported))
                    {
                        this.AddRowWithBinding(binding, true);
                        anyNamed |= !string.IsNullOrEmpty(binding.Name);
                    }
                }
            }

            BindingCollection importedBindings = e["ImportedBindings"] as BindingCollection;
            if (importedBindings != null)
            {
                foreach (BindingInfo binding in importedBindings.DefaultEnumerator)
                {
                    this.AddRowWithBinding(binding, false);
                    anyNamed |= !string.IsNullOrEmpty(binding.Name);
                }
            }

            this.colName.Visible = anyNamed;

            if (previousSelection != null)
            {
                this.SetSelectedBinding(previousSelection.HostID);
                return;
            }

            BindingInfo firstBinding = null;
            if (this.dataGridBindings.RowCount > 0)
            {
                firstBinding = this.dataGridBindings.Rows[0].Tag as BindingInfo;
            }

            if (firstBinding != null)
            {
                this.SetSelectedBinding(firstBinding.HostID);
            }
            else
            {
                this.buttonSelect.Enabled = false;
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            using OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Multiselect = false;
            openDialog.FileName = Strings.DefaultTransportFileName;
            openDialog.InitialDirectory = this.actionHandler.GetDefaultDataFileLocation();
            openDialog.DefaultExt = "xml";
            openDialog.Filter = string.Format("{0} (*.xml)|*.xml", Strings.XmlFiles);
            openDialog.AddExtension = true;

            if (openDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            string directory = Path.GetDirectoryName(openDialog.FileName);
            string fileName = Path.GetFileName(openDialog.FileName);
            this.actionHandler.OnSetDataFilePath(directory);
            this.actionHandler.OnSetDataFileName(fileName);

            try
            {
                this.actionHandler.OnReadDataFile(true);
            }
            catch (TransportFileException ex)
            {
                MessageBox.Show(this, ex.Message, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void dataGridBindings_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.RowIndex >= this.dataGridBindings.Rows.Count)
                {
                    return;
                }

                DataGridViewRow row = this.dataGridBindings.Rows[e.RowIndex];
                if (!this.IsBindingRowValidSelection(row))
                {
                    return;
                }

                BindingInfo binding = row.Tag as BindingInfo;
                if (binding == null)
                {
                    return;
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose(ex.Message);
            }
        }

        private void dataGridBindings_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dataGridBindings.SelectedRows == null || this.dataGridBindings.SelectedRows.Count != 1)
            {
                return;
            }

            DataGridViewRow row = this.dataGridBindings.SelectedRows[0];
            this.buttonSelect.Enabled = this.IsBindingRowValidSelection(row);
        }

        private bool IsBindingRowValidSelection(DataGridViewRow row)
        {
            if (row == null)
            {
                return false;
            }
            return string.IsNullOrEmpty(row.ErrorText);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSelectBinding));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.dataGridBindings = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridBindings, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelButtons, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.labelPrompt.Name = "labelPrompt";
            // 
            // dataGridBindings
            // 
            this.dataGridBindings.AllowUserToDeleteRows = false;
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
            this.dataGridBindings.MultiSelect = false;
            this.dataGridBindings.Name = "dataGridBindings";
            this.dataGridBindings.ReadOnly = true;
            this.dataGridBindings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridBindings.StandardTab = true;
            this.dataGridBindings.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridBindings_CellDoubleClick);
            this.dataGridBindings.SelectionChanged += new System.EventHandler(this.dataGridBindings_SelectionChanged);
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
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonImport);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonSelect);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.UseVisualStyleBackColor = false;
            // 
            // DialogSelectBinding
            // 
            this.AcceptButton = this.buttonSelect;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSelectBinding";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
