/*
 * Page that lists the local FlexNet host bindings and lets the user copy one to the clipboard,
 * with a button column or with Ctrl+C. Activation only asks the action handler for a refresh. The
 * rows are filled when a "BindingsUpdated" notification arrives carrying a BindingCollection under
 * "LocalBindings". The observer is registered in the constructor and removed in Dispose.
 */
using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	public partial class PageShowBindings : PageBase
	{
		#region Constructors
		public PageShowBindings(PageBase parentPage, IUserActionHandler actionHandler)
			: base(parentPage, actionHandler)
		{
			InitializeComponent();

			NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unregistering stops later notifications from calling into a disposed page.
				NotificationCenter.RemoveObserver(this);
			}

			if (disposing && components != null) components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleShowBindings; }
		}

		public override PageID GetPageID
		{
			get { return PageID.ShowBindings; }
		}
		#endregion

		#region Event Handlers

		public override void PageDidBecomeActive()
		{
			actionHandler.OnBindingRefreshRequest();
		}

		void AddRowWithBinding(BindingInfo binding)
		{
			var i = dataGridBindings.Rows.Add();
			DataGridViewRow row = dataGridBindings.Rows[i];

			// The tag keeps the BindingInfo, but copying reads the text from the colBinding cell.
			row.Tag = binding;
			row.Cells["colBinding"].Value = binding.HostID;
			row.Cells["colDescription"].Value = binding.UnformattedDescription;
		}

		void OnBindingsRefreshed(object sender, NotificationEventArgs e)
		{
			// Clearing first means that a notification without a collection leaves the grid empty.
			dataGridBindings.Rows.Clear();

			var bindings = e["LocalBindings"] as BindingCollection;

			if (bindings != null)
			{
				foreach (BindingInfo info in bindings.FlexNetEnumeratorWithEthernet)
				{
					AddRowWithBinding(info);
				}
			}
		}

		private const string DiskPrefix = "DISK_SERIAL_NUM=";
		private const string DonglePrefix = "FLEXID=9-";

		/// <summary>
		/// Prefixes are matched case-insensitively by upper-casing, but the remainder keeps its
		/// original casing. For example, "disk_serial_num=Ab12" copies as "Ab12". At most one
		/// prefix is removed.
		/// </summary>
		void CopyToClipboard (string bindingText)
		{
			// Here, the copying logic just removes the hardcoded prefixes. 
			if ((bindingText.ToUpperInvariant()).StartsWith(DiskPrefix))
			{
				bindingText = bindingText.Substring(DiskPrefix.Length, bindingText.Length - DiskPrefix.Length);
			}
			else if ((bindingText.ToUpperInvariant()).StartsWith(DonglePrefix))
			{
				bindingText = bindingText.Substring(DonglePrefix.Length, bindingText.Length - DonglePrefix.Length);
			}

			Clipboard.SetText(bindingText);
		}

		private void dataGridBindings_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Only the copy button column reacts. A negative row index means the header row.
			if (dataGridBindings.Columns[e.ColumnIndex].Name != "colCopyButton") return;
			if (e.RowIndex < 0) return;
			
			string bindingText = dataGridBindings.Rows[e.RowIndex].Cells["colBinding"].Value as string;
			if (bindingText != null)
			{
				// Any exception from the clipboard or tooltip is swallowed, so a failed copy shows
				// neither the tooltip nor an error.
				try
				{
					CopyToClipboard(bindingText);

					var cellBounds = dataGridBindings.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
					// The tooltip appears at the centre of the clicked cell for 500 ms.
					copyToolTip.Show(Strings.ToolTipCopied, dataGridBindings,
						cellBounds.X + cellBounds.Width / 2,
						cellBounds.Y + cellBounds.Height / 2,
						500);
				}
				catch { }
			}
		}

		private void dataGridBindings_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (dataGridBindings.Columns[e.ColumnIndex].Name != "colCopyButton") return;
			if (e.RowIndex < 0) return;

			// The default button is painted first and the 16×16 icon is drawn inset by 3 pixels.
			// Setting Handled stops the grid from painting over it.
			e.Paint(e.CellBounds, DataGridViewPaintParts.All);

			var icon = imageList.Images[0];
			e.Graphics.DrawImage(icon, e.CellBounds.Left + 3, e.CellBounds.Top + 3, 16, 16);
			e.Handled = true;
		}
		
		private void dataGridBindings_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Ctrl+C copies the binding of the first selected row, and setting Handled
				// suppresses the grid's own copy. Errors are swallowed by the catch below.
				if (e.KeyCode == Keys.C && e.Control)
				{
					DataGridViewSelectedRowCollection rows = dataGridBindings.SelectedRows;
					if (rows == null) return;
					if (rows.Count < 1) return;

					string bindingText = (rows[0]).Cells["colBinding"].Value as string;
					CopyToClipboard(bindingText);

					e.Handled = true;
				}
			}
			catch { }
		}
		#endregion
	}
}
