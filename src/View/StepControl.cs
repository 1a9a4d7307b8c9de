using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class StepControl : PageBase
    {
        #region Public Interface
        /// <summary>
        /// Used by the designer, with no parent page, no action handler and an empty reset text.
        /// </summary>
        public StepControl()
            : this(null, null, "")
        {
        }

        /// <summary>
        /// A PageControl has a parent PageControl and a IUserActionHandler..
        /// </summary>
        /// <param name="parentPage">The parent page.</param>
        /// <param name="actionHandler">The action handler.</param>
        /// <param name="resetText">The text that will appear on the "commit" button of the final page in the sequence.</param>
        public StepControl(PageBase parentPage, IUserActionHandler actionHandler, string resetText)
            : base(parentPage, actionHandler)
        {
            this.InitializeComponent();
            this.resetText = resetText;
            // The static NotificationCenter holds this delegate, keeping the control reachable
            // until RemoveObserver is called with it. Every page's notification arrives here and
            // is filtered below.
            NotificationCenter.AddObserver(this.OnNextStepEnableUpdated, "NextStepEnableUpdated");
        }

        /// <summary>
        /// Clears all recorded history.
        /// </summary>
        public void ClearHistory()
        {
            previousPages.Clear();
            buttonPrevious.Hide();
        }

        /// <summary>
        /// Called whenever a child page updates its IsNextStepEnabled property.
        /// </summary>
        private void OnNextStepEnableUpdated(object sender, NotificationEventArgs e)
        {
            // -1 means no page has been activated yet, and indexing steps would throw.
            if (activeStep < 0) return;
            
            PageBaseStepper page = sender as PageBaseStepper;

            if (page == null) return;
            // Only the active page may change the Next button's state.
            if (page != steps[activeStep].Page) return;

            UpdateNextButtonState();
        }

        /// <summary>
        /// Updates the state of the 'Next' button to reflect the state of the currently active child page.
        /// </summary>
        private void UpdateNextButtonState()
        {
            if (activeStep < 0) return;

            buttonNext.Enabled = steps[activeStep].Page.IsNextStepEnabled;
        }

        /// <summary>
        /// Appends a page to the end of this wizard's navigation history.
        /// </summary>
        public void AddStep(PageBaseStepper page)
        {
            this.SuspendLayout();

            //Add the step button
            string pageNavTitle = page.PageNavigationTitle;
            // The new step's index is the count before adding, so the first page uses image 0.
            // Each image list holds eight entries; any later page gets null images.
            int pageIndex = steps.Count;

            Image activeImage = null;
            if (this.imageListActive != null && this.imageListActive.Images.Count > pageIndex)
            {
                activeImage = this.imageListActive.Images[pageIndex];
            }

            Image inactiveImage = null;
            if (this.imageListInactive != null && this.imageListInactive.Images.Count > pageIndex)
            {
                inactiveImage = this.imageListInactive.Images[pageIndex];
            }

            StepButton button = new StepButton(pageIndex, pageNavTitle, activeImage, inactiveImage);
            button.StepClick += this.OnStepButtonClick;

            // The step's index in steps must match its control index in flowLayoutPanelStepButtons
            // and panelContent, because SetFutureSteps removes from all three by the same index.
            Step step = new Step(steps.Count, pageNavTitle, button, page);
            steps.Add(step);

            this.flowLayoutPanelStepButtons.Controls.Add(button);

            //Add the child page
            this.panelContent.Controls.Add(page);
            page.Dock = DockStyle.Fill;            

            //If this is the first page added, activate it
            if (1 == steps.Count)
            {
                // The first page added becomes active at once, so activeStep becomes 0.
                this.ActivateChildAtIndex(0);
            }

            //If the page just added is the one preceeding the final page, update the 'next' button text.
            if((steps.Count - 2) == activeStep)
            {
                // True when the new page sits directly after the active one. For example, with
                // activeStep 1 and the new page at index 2, Count is 3 and 3 - 2 == 1. This
                // replaces the reset text that Next showed while the active page was last.
                SetNextButtonText(pageNavTitle);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Removes any pages that exist after the current page, and replaces them with the provided ones.
        /// This is used during navigation to reset the future pages in the navigation sequence.
        /// </summary>
        public void SetFutureSteps(params PageBaseStepper[] pages)
        {
            //Ok, because we're making several changes to a GUI element here, we nee to suspend layout,
            //make the changes, then resume the layout.
            this.flowLayoutPanelStepButtons.SuspendLayout();
            
            //First we remove all the steps after the current one
            for (int i = steps.Count - 1; i >= 0; i--)
            {
                // Steps at or before activeStep are kept. Walking from the end keeps each RemoveAt
                // index valid. With activeStep -1 every step is removed.
                if (i <= activeStep)
                {
                    //We've removed all the elements downstream, so let's break.
                    break;
                }

                StepButton button = flowLayoutPanelStepButtons.Controls[i] as StepButton;
                if (button != null)
                {
                    // The handler is unhooked so a removed button no longer calls into this
                    // control.
                    button.StepClick -= this.OnStepButtonClick;
                }

                steps.RemoveAt(i);
                flowLayoutPanelStepButtons.Controls.RemoveAt(i);
                if (button != null)
                {
                    button.Dispose();
                }
                
                // A removed page is disposed here, so pages handed to AddStep are owned by this
                // control from then on and must not be reused once removed.
                Control control = this.panelContent.Controls[i];
                this.panelContent.Controls.RemoveAt(i);

                if (control != null)
                {
                    control.Dispose();
                }
            }

            //Then we add all the new pages to the end of the list.
            foreach (PageBaseStepper page in pages)
            {
                // The outer suspend on the button panel batches every button removal and addition
                // into one layout pass.
                this.AddStep(page);
            }

            // With no step left after the active one, Next shows the reset text.
            if (activeStep + 1 == steps.Count)
            {
                this.buttonNext.Text = resetText;
            }

            //Resume normal operation
            this.flowLayoutPanelStepButtons.ResumeLayout();
        }

        /// <summary>
        /// Sets the text appearing on the 'Next' button.
        /// </summary>
        private void SetNextButtonText(string text)
        {
            this.buttonNext.Text = string.Format(Strings.NextButtonFormat, text);
        }

        /// <summary>
        /// Sets the text appearing on the 'Previous' button.
        /// </summary>
        private void SetPreviousButtonText(string text)
        {
            this.buttonPrevious.Text = string.Format(Strings.PreviousButtonFormat, text);
        }

        /// <summary>
        /// Called whenever a step button is clicked.
        /// </summary>
        void OnStepButtonClick(object sender, StepEventArgs e)
        {
            //Backward navigation
            if (e.StepIndex == (activeStep - 1))
            {
                // Only the steps directly before and after the active one respond to a click.
                // Going back uses the top of the history rather than the clicked index.
                this.OnPreviousClick(sender, e);
            }

            //Forward navigation
            if (e.StepIndex == (activeStep + 1))
            {
                this.OnNextClick(sender, e);
            }
        }

        /// <summary>
        /// Called whenever the 'Next' button is clicked.
        /// </summary>
        private void OnNextClick(object sender, EventArgs e)
        {
            //If the Next button is disabled then ignore
            if (!this.buttonNext.Enabled) return;

            using (new WaitCursor())
            {
                //Notifying the currently active page of the click is the mechanism by which
                //that page validates its user data and allows us to continue on to the next page.
                if (!steps[activeStep].Page.NavigateToNextPageApproved()) return;

                PageBaseStepper step;

                //If this is the last step, we need to reset the flow (to FindActivations),
                //so temporarly pass back page 0 (doesn't matter as long as it's not the last...).
                if (activeStep + 1 >= steps.Count)
                {
                    step = steps[0].Page;
                }
                else
                {
                    step = steps[activeStep + 1].Page;
                }

                if (step == null)
                {
                    Tracer.TraceCritical("StepControl.OnNextClick encountered a null page.");
                    return;
                }

                // Navigation goes through the action handler by page ID. activeStep is not changed
                // by this method itself.
                this.actionHandler.OnNavigationRequest(step.GetPageID);
                step.Focus();
            }
        }

        /// <summary>
        ///  Called whenever the 'Previous' button is clicked.
        /// </summary>
        private void OnPreviousClick(object sender, EventArgs e)
        {
            //If the Previous button is disabled then ignore
            if (!this.buttonPrevious.Enabled) return;

            if (previousPages.Count < 1) return;

            // The entry is popped here because ActivateChildAtIndex pushes only on forward moves,
            // so moving back never re-adds it.
            this.actionHandler.OnNavigationRequest(previousPages.Pop().GetPageID);
            steps[activeStep].Page.Focus();
        }

        /// <summary>
        /// Called whenever the aux button is clicked.
        /// </summary>
        private void OnAuxClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Implements IPageBase.Reset()
        /// </summary>
        public override void Reset()
        {
            // activeStep is set to -1 first so ActivateChildAtIndex(0) does not return early on
            // index == activeStep, and so it clears the history.
            if (activeStep >= 0) steps[activeStep].Deactivate();
            
            activeStep = -1;
            ActivateChildAtIndex(0);
        }

        /// <summary>
        /// Implements IPageBase.GetLeafPage
        /// </summary>
        public override PageBase GetLeafPage
        {
            // Before any step is active, the first step's leaf page is returned.
            get { return steps[Math.Max(activeStep, 0)].Page.GetLeafPage; }
        }

        /// <summary>
        /// Implements IPageBase.ActivateChildAtIndex(something)
        /// </summary>
        public override void ActivateChildAtIndex(int index)
        {
            if (steps.Count <= 0) return;

            // Out-of-range indices are clamped. With 3 steps, 5 becomes 2 and -4 becomes 0.
            if (index >= steps.Count) index = steps.Count - 1;
            if (index < 0) index = 0;
            // Activating the current step again does nothing and leaves the history untouched.
            if (index == activeStep) return;

            //If backing up to the first page, clear history.
            if (index == 0) previousPages.Clear();

            //Hide any formerly active child.
            if (activeStep >= 0)
            {
                // History grows only on forward moves. Moving to a lower index leaves the stack as
                // it is.
                steps[activeStep].Deactivate();
                //Update history.
                if (index > activeStep) previousPages.Push(steps[activeStep].Page);
            }

            //Show the new child.
            if (index >= 0) steps[index].Activate();

            activeStep = index;

            //Update button text
            if (previousPages.Count <= 0)
            {
                this.buttonPrevious.Hide();
            }
            else
            {
                this.buttonPrevious.Show();
                SetPreviousButtonText(previousPages.Peek().PageNavigationTitle);
            }

            // On the last step, Next shows the reset text instead of a page title.
            if (activeStep + 1 == steps.Count)
            {
                this.buttonNext.Text = resetText;
            }
            else
            {
                SetNextButtonText(steps[activeStep + 1].Text);
            }

            // The enabled state is read again because the newly active page has its own
            // IsNextStepEnabled.
            UpdateNextButtonState();
        }

        /// <summary>
        /// Gets the p age navigation title of the next page in the flow.
        /// </summary>
        public string NextPageNavigationTitle
        {
            get
            {
                // With activeStep -1 and at least one step, this returns the title of steps[0].
                int lastPageIndex = steps.Count - 1;
                if (activeStep > lastPageIndex)
                {
                    return string.Empty;
                }
                else if (activeStep == lastPageIndex)
                {
                    return this.resetText;
                }

                return steps[activeStep + 1].Page.PageNavigationTitle;
            }
        }

        /// <summary>
        /// Gets the p age navigation title of the most recent item in history.
        /// </summary>
        public string PrevPageNavigationTitle
        {
            get
            {
                if (this.previousPages.Count <= 0)
                {
                    // Returns null, not an empty string, when there is no history.
                    return null;
                }

                return this.previousPages.Peek().PageNavigationTitle;
            }
        }

        /// <summary>
        /// Implements IPageBase.ChildPages
        /// </summary>
        public override IList<PageBase> ChildPages
        {
            get
            {
                // A new list is built on each call, so changing it does not change the steps.
                List<PageBase> pages = new List<PageBase>();
                steps.ForEach(step => pages.Add(step.Page));

                return pages;
            }
        }
        #endregion

        #region Private
        private class Step
        {
            public Step(int stepIndex, string text, StepButton button, PageBaseStepper stepPage)
            {
                this.stepIndex = stepIndex;
                this.button = button;
                this.page = stepPage;
            }

            /// <summary>
            /// The title is read from the page each time, so a changed title shows up at the next
            /// button text update.
            /// </summary>
            public string Text
            {
                get { return page.PageNavigationTitle; }
            }

            public PageBaseStepper Page
            {
                get { return page; }
            }

            //Sets the state to Inactive
            public void Deactivate()
            {
                page.Hide();
                button.Deactivate();
            }

            //Sets the state to Active
            public void Activate()
            {
                page.Show();
                button.Activate();
            }

            private StepButton button;
            private PageBaseStepper page;
            private int stepIndex;
        }

        private List<Step> steps = new List<Step>();
        /// <summary>
        /// -1 means no active step. Members that index steps check for it first.
        /// </summary>
        private int activeStep = -1;
        /// <summary>
        /// Holds pages left by moving forward. The top entry is the target of Previous.
        /// </summary>
        private Stack<PageBaseStepper> previousPages = new Stack<PageBaseStepper>();

        //Text that appears on the final 'Next' button
        string resetText;
        #endregion
    }
}
