using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PageBaseStepper is a PageBase subclass which should only host StepControl instances.
    // It adds support for invocation of methods in the parent StepControl, as well as for a few
    // pass-through properties based on values of the StepControl instance.

    public class PageBaseStepper : PageBase
    {
        StepControl stepper;

        /// <summary>
        /// With no parent page the stepper stays null, so the constructor below traces a critical
        /// message and the helpers fall back to no-ops.
        /// </summary>
        public PageBaseStepper()
            : this(null, null)
        {
        }

        public PageBaseStepper(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            // Only a StepControl parent gives these helpers something to forward to. Any other
            // parent is traced but still accepted.
            this.stepper = this.ParentPage as StepControl;
            if (this.stepper == null)
            {
                Tracer.TraceCritical("Parent of PageBaseStepper-derived page should be derived from StepControl, but isn't");
            }
        }

        /// <summary>
        /// Does nothing when there is no StepControl parent.
        /// </summary>
        protected void ClearHistory()
        {
            if (this.stepper == null)
            {
                return;
            }
            this.stepper.ClearHistory();
        }

        /// <summary>
        /// Empty when there is no StepControl parent, so it can be formatted into text without a
        /// null check.
        /// </summary>
        protected string NextPageNavigationTitle
        {
            get
            {
                if (this.stepper == null)
                {
                    return string.Empty;
                }
                return this.stepper.NextPageNavigationTitle;
            }
        }

        protected string PrevPageNavigationTitle
        {
            get
            {
                if (this.stepper == null)
                {
                    return string.Empty;
                }
                return this.stepper.PrevPageNavigationTitle;
            }
        }

        /// <summary>
        /// Defaults to true. Steps override it to keep Next disabled until their input is complete.
        /// </summary>
        public virtual bool IsNextStepEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Defaults to true. Steps override it to block the move to the next page.
        /// </summary>
        public virtual bool NavigateToNextPageApproved()
        {
            return true;
        }
    }
}
