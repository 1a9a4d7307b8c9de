/*
 * Base for a tree of pages: each page knows its parent, may expose child pages, and reports an ID
 * and a title that derived classes must override. NavigateTo searches ChildPages depth-first for
 * the target ID, activating the matching child at each level. It then resets the target if it was
 * not on the previous leaf-to-root path and calls PageDidBecomeActive from the active leaf up to
 * the root. The path is stored so later calls can tell forward moves from moves back to a page
 * already shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using System.Security.Permissions;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Generic implementation for a page.
    /// </summary>
    public class PageBase : UserControl
    {
        /// <summary>
        /// IDs from the last navigation, leaf first; null until NavigateTo has run once.
        /// </summary>
        private List<PageID> previousPageContext;
        protected PageBase parentPage;
        protected IUserActionHandler actionHandler;

        public PageBase() : this(null, null)
        {
        }

        public PageBase(PageBase parentPage, IUserActionHandler actionHandler)
        {
            this.parentPage = parentPage;
            this.actionHandler = actionHandler;
        }

        public virtual string PageNavigationTitle
        {
            get { throw new NotImplementedException("Derived classes must override the PageNavigationTitle property."); }
        }

        public virtual PageID GetPageID
        {
            get { throw new NotImplementedException("Derived classes must override the PageID property."); }
        }

        public virtual PageBase GetLeafPage
        {
            get { return this; }
        }

        public PageBase ParentPage
        {
            get { return parentPage; }
        }

        /// <summary>
        /// Null marks a page without children, so InnerNavigateTo only compares this page's own ID.
        /// </summary>
        public virtual IList<PageBase> ChildPages
        {
            get { return null; }
        }

        public virtual void ActivateChildAtIndex(int index)
        {

        }

        public virtual void PageDidBecomeActive() { }

        /// <summary>
        /// Returning false vetoes leaving the page; NavigateTo then does nothing unless the target
        /// is GetNewActivations.
        /// </summary>
        public virtual bool PageDidBecomeInactive() { return true; }

        /// <summary>
        /// A child's position in ChildPages is the index passed to ActivateChildAtIndex, so
        /// containers must list children in the same order as their selectable slots.
        /// </summary>
        private bool InnerNavigateTo(PageID pageID)
        {
            if (this.GetPageID == pageID)
            {
                return true;
            }
            else if (this.ChildPages != null)
            {
                int index = 0;
                foreach (PageBase aPage in this.ChildPages)
                {
                    if (aPage.InnerNavigateTo( pageID ))
                    {
                        this.ActivateChildAtIndex( index );
                        if (this.ParentPage != null)
                            this.ParentPage.InnerNavigateTo( this.GetPageID ); // navigate up until at root
                        break;
                    }
                    index++;
                }
            }

            return false;
        }

        public virtual void Reset() 
        {
        }

        public void NavigateTo(PageID pageID)
        {
            // activation page can be navigated when current page isn't inactive
            if ( pageID != PageID.GetNewActivations && !this.GetLeafPage.PageDidBecomeInactive())
            {
                return;
            }

            // Re-load the page if the user is navigating forwards...
            bool forward = true;
            PageBase aPage;
            // Example: with a previous path of [X, OuterTabContainer], a target of
            // OuterTabContainer is found here and nothing is reset, while a target Y not on that
            // path counts as forward and Y is reset.
            if (this.previousPageContext != null)
            {
                foreach (PageID id in this.previousPageContext)
                {
                    if (id == pageID)
                    {
                        forward = false;
                        break;
                    }
                }
            }
            
            this.InnerNavigateTo(pageID);

            // only reset if the user is navigating forwards...
            if (forward)
            {
                // Walks from the new leaf up the parent chain and resets only the first page whose
                // ID matches the target.
                aPage = this.GetLeafPage;
                while (aPage != null)
                {
                    if (aPage.GetPageID == pageID)
                    {
                        aPage.Reset();
                        break;
                    }

                    aPage = aPage.ParentPage;
                }
            }

            // Activation is announced to the leaf first, then to each ancestor up to the root.
            aPage = this.GetLeafPage;
            while (aPage != null)
            {
                aPage.PageDidBecomeActive();
                aPage = aPage.ParentPage;
            }

            this.previousPageContext = this.PageContext;
        }

        /// <summary>
        /// Example: a leaf X shown inside the outer tab container yields [X, OuterTabContainer].
        /// </summary>
        public List<PageID> PageContext
        {
            get
            {
                PageBase leafPage = this.GetLeafPage;
                List<PageID> context = new List<PageID>();
                while (leafPage != null)
                {
                    context.Add( leafPage.GetPageID );
                    leafPage = leafPage.ParentPage;
                }
                return context;
            }
        }

    }
}
