/*
 * Wraps the return-by-file workflow as a step container holding a single PageReturnByFile step,
 * docked to fill its parent.
 */
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageReturnByFileSetup : StepControl
    {
        #region Constructor

        // This page has just one page.
        public PageReturnByFileSetup(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler, Strings.NavTitleReturnByFileSetup)
        {
            // The single step gets this container as its parent page and the same action handler.
            AddStep(new PageReturnByFile(this, actionHandler));
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleReturnByFileSetup; }
        }

        public override Presenter.PageID GetPageID
        {
            get { return PageID.ReturnByFileSetup; }
        }

        #endregion
    }
}
