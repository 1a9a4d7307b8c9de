using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The Manage activations tab: get new, rehost, find, borrow, return and refresh activations.
    /// </summary>
    public class PageManageActivations : SidebarPageControl
    {
        public PageManageActivations(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler, Strings.LearnMoreManageActivations)
        {
            // The pages that talk to the activation web service offer their online steps only
            // when the service is available.
            bool connected = actionHandler.IsWSAvailable();

            AddPage(new PageGetNewActivation(this, actionHandler, connected));
            AddPage(new PageRehost(this, actionHandler, connected));
            AddPage(new PageFindActivations(this, actionHandler));
            AddPage(new PageBorrowActivations(this, actionHandler));
            AddPage(new PageReturnActivations(this, actionHandler));
            AddPage(new PageRefresh(this, actionHandler, connected));
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleManageActivations; }
        }

        public override PageID GetPageID
        {
            get { return PageID.ManageActivations; }
        }
    }
}
