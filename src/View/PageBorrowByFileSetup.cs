/*
 * Wraps the borrow-by-file workflow as a step container holding one PageBorrowByFile step, docked
 * to fill its parent.
 */
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageBorrowByFileSetup : StepControl
    {
        #region Constructor

        public PageBorrowByFileSetup(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler, Strings.NavTitleBorrowByFileSetup)
        {
            // The child is given this container as its parent page and shares the same action
            // handler.
            AddStep(new PageBorrowByFile(this, actionHandler));
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleBorrowByFileSetup; }
        }

        public override Presenter.PageID GetPageID
        {
            get { return PageID.BorrowByFileSetup; }
        }

        #endregion
    }
}
