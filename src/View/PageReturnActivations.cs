/*
 * Defines the return-activations wizard as a StepControl docked to fill its parent, with two steps
 * added in order: selection, then results.
 */
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    class PageReturnActivations : StepControl
    {
        public PageReturnActivations(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler, Strings.NavTitleReturnMoreActivations)
        {
            this.AddStep(new PageReturnSelect(this, actionHandler));
            this.AddStep(new PageReturnResults(this, actionHandler));
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Uses a different title string from the one given to the base constructor.
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleReturnActivations;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.ReturnActivations; }
        }
    }
}
