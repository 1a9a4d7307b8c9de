/*
 * Shows license features in a grid as a wizard step: the user ticks rows to borrow and, for
 * CodeMeter rows, picks a destination in a combo box. When the page becomes active it asks the
 * action handler for a binding refresh, then greys out CodeMeter rows that have nothing left to
 * use. Ticking a box commits the edit at once, which posts "NextStepEnableUpdated" so
 * IsNextStepEnabled is read again. Moving on passes the ticked rows' FeatureInfo tags to
 * OnSetBorrows. SetBorrowedFeatures then locks the rows that the returned list marks as not
 * borrowable.
 */
namespace TorvaZa.SolviTo.FTAManager.View
{
	using TorvaZa.SolviTo.FTACore;
	using TorvaZa.SolviTo.FTAManager.Presenter;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;

	public class PageBorrowSelect : PageBaseStepper
	{
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label1;
		private Button buttonFindActivations;
		private CustomDataGrid gridSelect;
		private Label label2;
		private DataGridViewCheckBoxColumn colSelect;
		private DataGridViewTextBoxColumn colProduct;
		private DataGridViewTextBoxColumn colActivation;
		private DataGridViewTextBoxColumn colVersion;
		private DataGridViewTextBoxColumn colTotal;
		private DataGridViewTextBoxColumn colSource;
		private DataGridViewTextBoxColumn colInUse;
		private DataGridViewTextBoxColumn colExpires;
		private DataGridViewComboBoxColumn colDestination;
		private DataGridViewTextBoxColumn colBlank;

		public PageBorrowSelect(PageBase parentPage, IUserActionHandler actionHandler)
			: base(parentPage, actionHandler)
		{
			this.InitializeComponent();
		}

		public DataGridView DataGridActivations { get { return this.gridSelect; } }

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleBorrowSelect; }
		}

		public override PageID GetPageID
		{
			get { return PageID.BorrowSelect; }
		}

		public override void PageDidBecomeActive()
		{
			// The refresh comes first so that ValidateRows greys out the rows as they stand after
			// the refresh.
			this.actionHandler.OnBindingRefreshRequest();
			this.ValidateRows();
		}

		public override bool IsNextStepEnabled
		{
			get
			{
				// True only when at least one row is ticked and no FlexNet feature name is ticked
				// twice.
				return this.ValidateSelectedRows();
			}
		}

		public override bool NavigateToNextPageApproved()
		{
			var selectedFeatures = new List<FeatureInfo>();
			foreach (DataGridViewRow row in this.gridSelect.Rows)
			{ //Get the selected features
				// An untouched checkbox cell holds null, which is not equal to true, so the row
				// counts as unticked.
				bool? isSelect = (bool?)row.Cells["colSelect"].Value;
				if (isSelect == true)
				{
					FeatureInfo fi = row.Tag as FeatureInfo;
					if (fi != null) selectedFeatures.Add(fi);
				}
			}
			// The handler is called even when nothing is ticked, but the page only approves moving
			// on when at least one feature was collected.
			this.actionHandler.OnSetBorrows(this, selectedFeatures);
			return (selectedFeatures.Count > 0);
		}

		public void SetBorrowedFeatures(List<FeatureInfo> borrowedFeatures)
		{
			foreach (DataGridViewRow row in this.gridSelect.Rows)
			{
				FeatureInfo fi = row.Tag as FeatureInfo;
				if (fi != null)
				{
					if (fi.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter)
					{
						FeatureInfoCm fic = fi as FeatureInfoCm; //For convenience
						if (fic != null)
						{
							// Such rows are locked and unticked before any borrowed entry is
							// looked at.
							if (fic.SelectedDestination == null) //Wasn't placed on any destination to borrow from so cannot borrow
							{
								CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
								row.ReadOnly = true;
								row.Cells["colSelect"].Value = false;
								continue;
							}
							else if ((fic.TransferDestinations == null) || ((0 < fic.TransferDestinations.EverythingList.Count) && (fic.TotalUseCount < fic.AvailableCount)))
							{//Leave the row as it is when there are no destinations or instances are still available
								// For example, a feature with 3 available, 1 in use and one
								// destination stays as it is, even if a borrowed entry matches it.
								continue;
							}
						}
					}
					FeatureInfo borrowedFeature = null;
					foreach (var borrowedFeatureEntry in borrowedFeatures)
					{
						// The first entry matching on name, server-borrow context and technology
						// wins, so a FlexNet and a CodeMeter feature with the same name never
						// match each other.
						if (fi.FeatureNameEqual(borrowedFeatureEntry)
						&& (BorrowContext.BorrowFromServer == borrowedFeatureEntry.BorrowContext)
						&& fi.UnderlyingTechnology == borrowedFeatureEntry.UnderlyingTechnology)
						{
							borrowedFeature = borrowedFeatureEntry;
							break;
						}
					}
					if (borrowedFeature != null && borrowedFeature.IsBorrowable == false)
					{
						//Can't borrow this instance
						CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
						row.ReadOnly = true;
						row.Cells["colSelect"].Value = false;
						// The combo's list is replaced by a single entry before its Value is set,
						// because a combo cell's value must be one of its list items.
						var comboBoxCell = (DataGridViewComboBoxCell)row.Cells["colDestination"];
						var comboBoxDataSource = new List<string>();
						comboBoxDataSource.Add(Strings.AlreadyBorrowed);
						comboBoxCell.DataSource = comboBoxDataSource;
						row.Cells["colDestination"].Value = comboBoxDataSource[0];
						comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
					}
					else
					{
						//normal operation
						CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Normal);
					}
				}
			}
		}

		private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// Without this commit a checkbox stays dirty until the cell loses focus, and
			// CellValueChanged would not fire on the click.
			if (this.gridSelect.IsCurrentCellDirty)
				this.gridSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		private void gridSelect_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Ignore clicks that are not in the checkbox column.
			try
			{
				// The notification is posted before the column check, so a change in any column
				// refreshes the Next button. Exceptions here are swallowed.
				NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
				if (e.ColumnIndex != this.colSelect.Index)
					return;
				
				// The return value is not used here; the call refreshes each row's ErrorText.
				this.ValidateSelectedRows();
			}
			catch {}
		}

		/// <summary>
		/// Checks the selected rows to make sure all of them are valid before returning if it is valid.
		/// </summary>
		/// <returns>Returns true if the selected rows are all valid, false otherwise.</returns>
		private bool ValidateSelectedRows()
		{
			List<string> selectedNames = new List<string>(); // List to hold product names already selected
			bool rowSelected = false, sameProductError = false;

			foreach (DataGridViewRow row in this.gridSelect.Rows)
			{
				// Error text is cleared on every row first, so a duplicate warning goes away once
				// one of the rows is unticked.
				row.ErrorText = "";
				
				bool? isSelect = row.Cells["colSelect"].Value as bool?;
				if (isSelect == true)
				{
					rowSelected = true;
					FeatureInfo fi = row.Tag as FeatureInfo;
					// Only FlexNet rows are checked for duplicates. For example, if two ticked
					// rows are both named A, the second gets the error text and the method returns
					// false.
					if ((fi != null) && (fi.UnderlyingTechnology == FeatureInfo.Technology.FlexNet))
					{
						// Highlight the row if the same product is selected more than once
						if (selectedNames.Contains(fi.FeatureName))
						{
							row.ErrorText = Strings.BorrowSelectMultipleSameProduct;
							sameProductError = true;
						}
						else
						{
							selectedNames.Add(fi.FeatureName);
						}
					}
				}
			}
			
			return (rowSelected && !sameProductError);
		}

		private void ValidateRows()
		{
			//Ghost out non-transferrable rows
			foreach (DataGridViewRow row in this.gridSelect.Rows)
			{
				FeatureInfo fi = row.Tag as FeatureInfo;
				if (fi != null)
				{
					// For example, AvailableCount 2 with TotalUseCount 2 locks and unticks the
					// row. Rows greyed out earlier are not restored here.
					if ((fi.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter) && (fi.TotalUseCount == fi.AvailableCount))
					{
						//There are no instances of this license available to use
						CustomDataGrid.SetRowState(row, CustomDataGrid.RowState.Deemphasized);
						row.ReadOnly = true;
						row.Cells["colSelect"].Value = false;
					}
				}
			}
		}

		private void buttonFindActivations_Click(object sender, EventArgs e)
		{
			this.actionHandler.OnNavigationRequest(PageID.FindAvailableActivations);
		}

		private void gridSelect_SelectionChanged(object sender, EventArgs e)
		{
			// Also wired to the grid's SelectionChanged, where the sender is the grid, so the
			// method returns at once.
			var editingControl = sender as DataGridViewComboBoxEditingControl;
			if (editingControl == null)
				return;

			var row = this.gridSelect.Rows[editingControl.EditingControlRowIndex];
			if (row == null) 
				return;

			//Force the checkbox on since they clicked somewhere on the row
			row.Cells["colSelect"].Value = true;

			// The casts assume every row Tag is a FeatureInfo and every CodeMeter feature is a
			// FeatureInfoCm.
			FeatureInfo fi = (FeatureInfo)row.Tag;
			//Just in case, we are not supposed to transer a feature instance from this box, and if you are not going to
			//transfer from a box you wouldn't even see a dropdown menu
			if(fi.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter)
			{
				//Update the datamodel
				var fic = (FeatureInfoCm)fi;
				var destList = fic.TransferDestinations.CodeMeterEnumerator.ToList();
				fic.SelectedDestination = destList[editingControl.SelectedIndex];
				// This overwrites the index-based choice with the destination whose
				// LocationIdentifier equals the text shown in the combo, so this lookup decides
				// the result.
				fic.SelectedDestination = BindingCollection.Find(fic.TransferDestinations.CodeMeterEnumerator, b => b.LocationIdentifier.Equals(editingControl.EditingControlFormattedValue));
			}
		}

		private void gridSelect_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			var columnName = ((DataGridView)sender).CurrentCell.OwningColumn.Name;
			if (e.Control is DataGridViewComboBoxEditingControl)
			{
				var comboBox = e.Control as DataGridViewComboBoxEditingControl;
				// The grid reuses its editing control across cells, so the handler is removed
				// first to avoid double subscriptions, then added back only for the destination
				// column.
				comboBox.SelectionChangeCommitted -= this.gridSelect_SelectionChanged;
				if (columnName == "colDestination")
				{
					comboBox.SelectionChangeCommitted += this.gridSelect_SelectionChanged;
				}
				// The drop-down gets the grid's default background.
				e.CellStyle.BackColor = this.gridSelect.DefaultCellStyle.BackColor;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Column headers and sizes come from the resources. Only colSelect and colDestination are
		/// editable, colSelect stays frozen at the left, and colBlank fills the leftover width.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(PageBorrowSelect));
			var gridCellStyle = new DataGridViewCellStyle();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label1 = new Label();
			this.buttonFindActivations = new Button();
			this.gridSelect = new CustomDataGrid();
			this.label2 = new Label();
			this.colSelect = new DataGridViewCheckBoxColumn();
			this.colProduct = new DataGridViewTextBoxColumn();
			this.colActivation = new DataGridViewTextBoxColumn();
			this.colVersion = new DataGridViewTextBoxColumn();
			this.colTotal = new DataGridViewTextBoxColumn();
			this.colSource = new DataGridViewTextBoxColumn();
			this.colInUse = new DataGridViewTextBoxColumn();
			this.colExpires = new DataGridViewTextBoxColumn();
			this.colDestination = new DataGridViewComboBoxColumn();
			this.colBlank = new DataGridViewTextBoxColumn();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.gridSelect).BeginInit();
			this.SuspendLayout();

			// tableLayoutPanel1
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonFindActivations, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.gridSelect, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";

			// label1
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";

			// buttonFindActivations
			resources.ApplyResources(this.buttonFindActivations, "buttonFindActivations");
			this.buttonFindActivations.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonFindActivations.Name = "buttonFindActivations";
			this.buttonFindActivations.UseVisualStyleBackColor = false;
			this.buttonFindActivations.Click += this.buttonFindActivations_Click;

			// gridSelect
			this.gridSelect.Columns.AddRange(new DataGridViewColumn[] {
				this.colSelect,
				this.colProduct,
				this.colActivation,
				this.colVersion,
				this.colTotal,
				this.colSource,
				this.colInUse,
				this.colExpires,
				this.colDestination,
				this.colBlank});
			this.tableLayoutPanel1.SetColumnSpan(this.gridSelect, 2);
			gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			gridCellStyle.BackColor = System.Drawing.SystemColors.Window;
			gridCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
			gridCellStyle.ForeColor = System.Drawing.Color.Black;
			gridCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			gridCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			gridCellStyle.WrapMode = DataGridViewTriState.False;
			this.gridSelect.DefaultCellStyle = gridCellStyle;
			resources.ApplyResources(this.gridSelect, "gridSelect");
			this.gridSelect.Name = "gridSelect";
			this.gridSelect.CellValueChanged += this.gridSelect_CellValueChanged;
			this.gridSelect.CurrentCellDirtyStateChanged += this.gridSelect_CurrentCellDirtyStateChanged;
			this.gridSelect.EditingControlShowing += this.gridSelect_EditingControlShowing;
			this.gridSelect.SelectionChanged += this.gridSelect_SelectionChanged;

			// label2
			resources.ApplyResources(this.label2, "label2");
			this.tableLayoutPanel1.SetColumnSpan(this.label2, 2);
			this.label2.Name = "label2";

			// colSelect
			this.colSelect.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.colSelect.Frozen = true;
			resources.ApplyResources(this.colSelect, "colSelect");
			this.colSelect.Name = "colSelect";

			// colProduct
			this.colProduct.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colProduct, "colProduct");
			this.colProduct.Name = "colProduct";
			this.colProduct.ReadOnly = true;

			// colActivation
			this.colActivation.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colActivation, "colActivation");
			this.colActivation.Name = "colActivation";
			this.colActivation.ReadOnly = true;

			// colVersion
			this.colVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colVersion, "colVersion");
			this.colVersion.Name = "colVersion";
			this.colVersion.ReadOnly = true;

			// colTotal
			this.colTotal.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colTotal, "colTotal");
			this.colTotal.Name = "colTotal";
			this.colTotal.ReadOnly = true;

			// colSource
			this.colSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colSource, "colSource");
			this.colSource.Name = "colSource";
			this.colSource.ReadOnly = true;

			// colInUse
			this.colInUse.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colInUse, "colInUse");
			this.colInUse.Name = "colInUse";
			this.colInUse.ReadOnly = true;

			// colExpires
			this.colExpires.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colExpires, "colExpires");
			this.colExpires.Name = "colExpires";
			this.colExpires.ReadOnly = true;

			// colDestination
			resources.ApplyResources(this.colDestination, "colDestination");
			this.colDestination.Name = "colDestination";
			this.colDestination.Resizable = DataGridViewTriState.True;
			this.colDestination.SortMode = DataGridViewColumnSortMode.Automatic;

			// colBlank
			this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.colBlank, "colBlank");
			this.colBlank.Name = "colBlank";
			this.colBlank.ReadOnly = true;

			// PageBorrowSelect
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PageBorrowSelect";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.gridSelect).EndInit();
			this.ResumeLayout(false);
		}
	}
}
