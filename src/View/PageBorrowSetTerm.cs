using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
	/// <summary>
	/// Step 2 of borrowing activations: how long to borrow them for. The term is chosen as on its
	/// twin, the borrow-by-file step; Next borrows the activations.
	/// </summary>
	public class PageBorrowSetTerm : PageBorrowByFileSetTerm
	{
		public PageBorrowSetTerm(PageBase parentPage, IUserActionHandler actionHandler)
			: base(parentPage, actionHandler)
		{
			Name = "PageBorrowSetTerm";
			label1.Text = Strings.DialogSetMoveTermLabel;
			// Nothing is written to a data file here.
			label2.Visible = false;
		}

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleBorrowSetTerm; }
		}

		public override PageID GetPageID
		{
			get { return PageID.BorrowSetTerm; }
		}

		/// <summary>
		/// Sets the borrow term and borrows the selected activations.
		/// </summary>
		public override bool NavigateToNextPageApproved()
		{
			actionHandler.OnSetBorrowHours(SelectedHours());
			actionHandler.OnFeatureBorrowRequested();
			return true;
		}
	}
}
