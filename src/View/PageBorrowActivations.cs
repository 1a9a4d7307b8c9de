/*
 * Defines the borrow-activations wizard as a StepControl docked to fill its parent. Its
 * constructor adds three steps in order: selection, term setting and results.
 */
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    class PageBorrowActivations : StepControl
    {
        public PageBorrowActivations(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler, Strings.NavTitleBorrowMoreActivations)
        {
            this.AddStep(new PageBorrowSelect(this, actionHandler));
            this.AddStep(new PageBorrowSetTerm(this, actionHandler));
            this.AddStep(new PageBorrowResults(this, actionHandler));
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// The navigation title is a different string from the more-activations title passed to the
        /// base constructor.
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleBorrowActivations;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.BorrowActivations; }
        }
    }
}
