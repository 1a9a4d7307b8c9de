/*
 * Shows the outcome of a refresh as a read-only grid and a prompt that says whether every result
 * succeeded. The DataTransportContext passed to the constructor decides where the rows come from.
 * DisconnectedRefresh reads the action handler's UpdateResults, and any other context reads the
 * list returned by OnGetRefreshResults. Each time the page becomes active, the grid is cleared and
 * refilled, and the error flag returned by the fill method picks the prompt text. The same context
 * also picks the PageID the page reports.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Properties;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
	public class PageRefreshEndSuccess : PageBaseStepper
	{
		#region Instance Data Members

		private TableLayoutPanel tableLayoutPanel1;
		private Label labelPrompt;
		private CustomDataGrid gridRehost;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DataGridViewTextBoxColumn colProductName;
		private DataGridViewTextBoxColumn colSerialNumber;
		private DataGridViewTextBoxColumn colBinding;
		private DataGridViewTextBoxColumn colQuantity;
		private DataGridViewTextBoxColumn colResult;
		private DataGridViewTextBoxColumn colBlank;

		/// <summary>
		/// Fixed at construction; it selects both the reported page ID and the source of the grid
		/// rows.
		/// </summary>
		private DataTransportContext dataTransportContext;

		#endregion


		#region Constructors

		public PageRefreshEndSuccess(PageBase parentPage, IUserActionHandler actionHandler, DataTransportContext context)
			: base(parentPage, actionHandler)
		{
			InitializeComponent();

			this.dataTransportContext = context;
		}

		#endregion

		#region Public Methods


		#region PageBase Overrides

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleRefreshEndSuccess; }
		}

		public override PageID GetPageID
		{
			get 
			{ 
				// Only DisconnectedRefresh maps to RefreshEndSuccessDisconnected; every other
				// context maps to RefreshEndSuccess.
				if(DataTransportContext.DisconnectedRefresh == this.dataTransportContext)
				{
					return PageID.RefreshEndSuccessDisconnected;
				}
				return PageID.RefreshEndSuccess;
			}
		}

		public override void PageDidBecomeActive()
		{
			ClearHistory();

			bool gotError = false;

			// Fill in the grid with the update results
			gridRehost.Rows.Clear();
			if (this.dataTransportContext == DataTransportContext.DisconnectedRefresh)
			{
				gotError = this.FillGridFromUpdateResults();
			}
			else
			{
				gotError = this.FillGridFromRefreshResults();
			}

			// True when at least one row carries error text, so the prompt says the refresh was
			// not a total success.
			if (gotError)
			{
				labelPrompt.Text = Strings.RefreshEndNotTotalSuccess;
			}
			else
			{
				labelPrompt.Text = Strings.RefreshEndTotalSuccess;
			}
		}

		/// <summary>
		/// Fills the grid with the refresh results. Each rehost can be updated multiple times as multiple
		/// plugins can be run against them, therefore we need to group them first.
		/// </summary>
		private bool FillGridFromRefreshResults()
		{
			// retVal starts false and turns true at the first row with an error; since isError is
			// always true, the OR acts as a latch that later successful rows cannot reset.
			bool isError = true;
			bool retVal = false;

			// A null list leaves the grid empty and returns false, so the prompt reports total
			// success.
			RefreshList refreshList = this.actionHandler.OnGetRefreshResults();
			if (null != refreshList)
			{
				IEnumerable<IGrouping<object, RefreshInfo>> grouped;
				// Results for the same rehost share serial number and host ID, and anonymous types
				// compare by property values, so they fall into one group: three results for
				// serial A on host H and one for serial A on host K give two rows.
				grouped = refreshList.GroupBy(item => new { item.RehostInfo.SerialNumber, item.RehostInfo.HostID });

				foreach (IGrouping<object, RefreshInfo> eachGroup in grouped)
				{
					// A group always holds at least one item, so this is never null; product,
					// serial, binding and error text all come from this first result only.
					RehostInfo baseRehost = eachGroup.FirstOrDefault().RehostInfo;

					// create a new row for grid
					int index = gridRehost.Rows.Add();
					DataGridViewRow newRow = gridRehost.Rows[index];

					newRow.Cells["colProductName"].Value = baseRehost.ProductName;
					newRow.Cells["colSerialNumber"].Value = baseRehost.SerialNumber;

					// RehostCm rows show their binding description instead of the host ID.
					if (!(baseRehost is RehostCm))
					{
						newRow.Cells["colBinding"].Value = baseRehost.HostID;                        
					}
					else
					{
						newRow.Cells["colBinding"].Value = (baseRehost as RehostCm).Binding.Description;
					}
					// Quantity is the total over the group; quantities 2 and 3 for the same rehost
					// show 5.
					newRow.Cells["colQuantity"].Value = eachGroup.Sum(r => r.RehostInfo.Quantity);

					// determine whether an error or success
					if (!string.IsNullOrEmpty(baseRehost.Error))    // there was an error
					{
						newRow.Cells["colResult"].Value = baseRehost.Error;
						// Setting ErrorText on the row makes the grid show its error indicator for
						// that row.
						newRow.ErrorText = baseRehost.Error;
						retVal |= isError;
					}
					else
					{
						// Success text differs between local and remote rehosts.
						if (baseRehost.IsLocal)
						{
							newRow.Cells["colResult"].Value = Strings.RehostSuccess;
						}
						else
						{
					newRow.Cells["colResult"].Value = Strings.RefreshSuccessRemote;
						}
					}
				}

			}
			return retVal;
		}

		/// <summary>
		/// Adds one row per UpdateResult with no grouping and returns true if any result has error
		/// text.
		/// </summary>
		private bool FillGridFromUpdateResults()
		{
			bool isError = true;
			bool retVal = false;
			foreach (UpdateResult result in this.actionHandler.UpdateResults)
			{
				// create a new row for grid
				int index = gridRehost.Rows.Add();
				DataGridViewRow newRow = gridRehost.Rows[index];

				newRow.Cells["colProductName"].Value = result.ProductName;
				newRow.Cells["colSerialNumber"].Value = result.SerialNumber;
				newRow.Cells["colBinding"].Value = result.BindingId;
				newRow.Cells["colQuantity"].Value = result.Quantity;

				// determine whether an error or success
				if (!string.IsNullOrEmpty(result.ErrorText))    // there was an error
				{
					newRow.Cells["colResult"].Value = result.ErrorText;
					newRow.ErrorText = result.ErrorText;
					// Same latch as in FillGridFromRefreshResults: once true, it stays true.
					retVal |= isError;
				}
				else
				{
					newRow.Cells["colResult"].Value = Strings.RefreshSuccessUpdate;
				}
			}

			return retVal;
		}
		#endregion

		#endregion

		#region Protected Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is released only on an explicit dispose, and the base class is called in
			// every case.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageRefreshEndSuccess));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelPrompt = new System.Windows.Forms.Label();
			this.gridRehost = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
			this.colProductName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRehost)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gridRehost, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelPrompt
			// 
			resources.ApplyResources(this.labelPrompt, "labelPrompt");
			this.labelPrompt.Name = "labelPrompt";
			// 
			// gridRehost
			// 
			this.gridRehost.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProductName,
            this.colSerialNumber,
            this.colBinding,
            this.colQuantity,
            this.colResult,
            this.colBlank});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridRehost.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.gridRehost, "gridRehost");
			this.gridRehost.Name = "gridRehost";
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
			// colQuantity
			// 
			this.colQuantity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colQuantity, "colQuantity");
			this.colQuantity.Name = "colQuantity";
			this.colQuantity.ReadOnly = true;
			// 
			// colResult
			// 
			this.colResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.colResult, "colResult");
			this.colResult.Name = "colResult";
			this.colResult.ReadOnly = true;
			// 
			// colBlank
			// 
			this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.colBlank, "colBlank");
			this.colBlank.Name = "colBlank";
			this.colBlank.ReadOnly = true;
			// 
			// PageRefreshEndSuccess
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PageRefreshEndSuccess";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRehost)).EndInit();
			this.ResumeLayout(false);

        }

    
        #endregion

    }
}
