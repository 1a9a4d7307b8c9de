namespace TorvaZa.SolviTo.FTAManager.View {
	using System.Windows.Forms;
	using System;
	using System.Collections.Generic;
	
	partial class PageRehostSelectActivations {
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageRehostSelectActivations));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelPrompt = new System.Windows.Forms.Label();
			this.gridSelect = new CustomDataGrid();
			this.colSelectForRehost = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colProductForRehost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSerialForRehost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBindingForRehost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colProductVersionForRehost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colQuantityToRehost = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colAvailableForRehost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colExpiresForRehost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.flowLayoutPanelImport = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonImport = new System.Windows.Forms.Button();
			this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colProductName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAvailable = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colExpires = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSelect)).BeginInit();
			this.flowLayoutPanelImport.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gridSelect, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelImport, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelPrompt
			// 
			resources.ApplyResources(this.labelPrompt, "labelPrompt");
			this.labelPrompt.Name = "labelPrompt";
			// 
			// gridSelect
			// 
			this.gridSelect.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.colSelectForRehost,
									this.colProductForRehost,
									this.colSerialForRehost,
									this.colBindingForRehost,
									this.colProductVersionForRehost,
									this.colQuantityToRehost,
									this.colAvailableForRehost,
									this.colExpiresForRehost,
									this.dataGridViewTextBoxColumn6});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridSelect.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.gridSelect, "gridSelect");
			this.gridSelect.Name = "gridSelect";
			this.gridSelect.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridSelect_CellValueChanged);
			this.gridSelect.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridSelect_CurrentCellDirtyStateChanged);
			this.gridSelect.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridSelect_DataError);
			// 
			// colSelectForRehost
			// 
			this.colSelectForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colSelectForRehost, "colSelectForRehost");
			this.colSelectForRehost.Name = "colSelectForRehost";
			// 
			// colProductForRehost
			// 
			this.colProductForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colProductForRehost, "colProductForRehost");
			this.colProductForRehost.Name = "colProductForRehost";
			this.colProductForRehost.ReadOnly = true;
			// 
			// colSerialForRehost
			// 
			this.colSerialForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colSerialForRehost, "colSerialForRehost");
			this.colSerialForRehost.Name = "colSerialForRehost";
			this.colSerialForRehost.ReadOnly = true;
			// 
			// colBindingForRehost
			// 
			this.colBindingForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colBindingForRehost, "colBindingForRehost");
			this.colBindingForRehost.Name = "colBindingForRehost";
			this.colBindingForRehost.ReadOnly = true;
			// 
			// colProductVersionForRehost
			// 
			this.colProductVersionForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colProductVersionForRehost, "colProductVersionForRehost");
			this.colProductVersionForRehost.Name = "colProductVersionForRehost";
			this.colProductVersionForRehost.ReadOnly = true;
			// 
			// colQuantityToRehost
			// 
			this.colQuantityToRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colQuantityToRehost.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colQuantityToRehost.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.colQuantityToRehost, "colQuantityToRehost");
			this.colQuantityToRehost.Name = "colQuantityToRehost";
			this.colQuantityToRehost.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colQuantityToRehost.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// colAvailableForRehost
			// 
			this.colAvailableForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colAvailableForRehost, "colAvailableForRehost");
			this.colAvailableForRehost.Name = "colAvailableForRehost";
			this.colAvailableForRehost.ReadOnly = true;
			// 
			// colExpiresForRehost
			// 
			this.colExpiresForRehost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colExpiresForRehost, "colExpiresForRehost");
			this.colExpiresForRehost.Name = "colExpiresForRehost";
			this.colExpiresForRehost.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			// 
			// flowLayoutPanelImport
			// 
			resources.ApplyResources(this.flowLayoutPanelImport, "flowLayoutPanelImport");
			this.flowLayoutPanelImport.Controls.Add(this.buttonImport);
			this.flowLayoutPanelImport.Name = "flowLayoutPanelImport";
			// 
			// buttonImport
			// 
			resources.ApplyResources(this.buttonImport, "buttonImport");
			this.buttonImport.BackColor = System.Drawing.SystemColors.Control;
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.UseVisualStyleBackColor = false;
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// colSelect
			// 
			this.colSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colSelect, "colSelect");
			this.colSelect.Name = "colSelect";
			// 
			// colProductName
			// 
			this.colProductName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colProductName, "colProductName");
			this.colProductName.Name = "colProductName";
			this.colProductName.ReadOnly = true;
			// 
			// colSerialNumber
			// 
			this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
			this.colSerialNumber.Name = "colSerialNumber";
			this.colSerialNumber.ReadOnly = true;
			// 
			// colBinding
			// 
			this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colBinding, "colBinding");
			this.colBinding.Name = "colBinding";
			this.colBinding.ReadOnly = true;
			// 
			// colAvailable
			// 
			this.colAvailable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colAvailable, "colAvailable");
			this.colAvailable.Name = "colAvailable";
			this.colAvailable.ReadOnly = true;
			// 
			// colExpires
			// 
			this.colExpires.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colExpires, "colExpires");
			this.colExpires.Name = "colExpires";
			this.colExpires.ReadOnly = true;
			// 
			// colBlank
			// 
			this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.colBlank, "colBlank");
			this.colBlank.Name = "colBlank";
			this.colBlank.ReadOnly = true;
			// 
			// PageRehostSelectActivations
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PageRehostSelectActivations";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSelect)).EndInit();
			this.flowLayoutPanelImport.ResumeLayout(false);
			this.flowLayoutPanelImport.PerformLayout();
			this.ResumeLayout(false);
		}
		
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelPrompt;
		private CustomDataGrid gridSelect;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelImport;
		private System.Windows.Forms.Button buttonImport;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
		private System.Windows.Forms.DataGridViewTextBoxColumn colProductName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn colBinding;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAvailable;
		private System.Windows.Forms.DataGridViewTextBoxColumn colExpires;
		private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colSelectForRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn colProductForRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSerialForRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn colBindingForRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn colProductVersionForRehost;
		private System.Windows.Forms.DataGridViewComboBoxColumn colQuantityToRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAvailableForRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn colExpiresForRehost;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
	}
}
