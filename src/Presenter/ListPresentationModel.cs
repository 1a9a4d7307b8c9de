using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTAManager.View;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    using System.Collections.Generic;

    /// <summary>
    /// A wrapper class for tracking and updating ListView Controls
    /// </summary>
    /// <typeparam name="TItem">The type of item that will show in the ListView Like FTACore.FeatureInfo or Foundation.FeatureInfo</typeparam>
    /// <typeparam name="TSortOrder">The logical sorting order to use when adding/removing/changing items from the ListView</typeparam>
    public class ListPresentationModel<TItem, TSortOrder> where TItem : class, ICustomSort<TItem, TSortOrder> where TSortOrder:struct
    {
        /// <summary>
        /// Create a new wrapper with a default sort order
        /// </summary>
        /// <param name="control">The View to manage</param>
        /// <param name="defaultSortOrder">The sort order to use on inialization and when items are added/removed/changed</param>
        public ListPresentationModel(IListFacade<TItem> control, TSortOrder defaultSortOrder)
        {
            // The item list starts empty, so the control is expected to be empty as well;
            // otherwise the indexes fall out of step.
            this.control = control;
            this.sortOrder = defaultSortOrder;
        }

        /// <summary>
        /// Remove all items from the list view
        /// </summary>
        public void Clear()
        {
            // Both lists are cleared together to keep the item index and the control row the same.
            items.Clear();
            control.Clear();
        }

        /// <summary>
        /// Prepare for upcoming changes to the ListView - be safe to handle item removal after user has changed the data or implicitly due to expiry
        /// </summary>
        public void BeginUpdates()
        {
            // Every current item is marked as untouched; whatever is still marked when EndUpdates
            // runs is removed.
            untouchedItems.Clear();
            untouchedItems.AddRange(this.items);
        }

        /// <summary>
        /// Add or update an item to the ListView
        /// </summary>
        /// <param name="item">The TItem item to put in the list view.  If updating, the item should be logically the same thing when found with the TSortOrder passed in (but might be different like the FeatureAlertText when an item starts expiring instead of being valid).</param>
        /// <param name="updateMatch">If updating an item, this predicate is used to find which item should be updated.  It does not have to be the same instance of the TItem (for example, we update a FTACore.FeatureInfo based on FTACore.FeatureInfo.IsSameFeature.  So instances are NOT the same, but Feature and Version are the same).</param>
        /// <remarks>It is important to call BeginUpdates before calling Update and EndUpdate when done to be sure we are robust when items are removed with ones being updated/added at the same time</remarks>
        public void UpdateWithPredicate(TItem item, Predicate<TItem> updateMatch)
        {
            // An existing item is found by the predicate, not by where it would sort, so an update
            // never moves it even when its sort key has changed.
            int index = this.items.FindIndex(updateMatch);
            if (index >= 0)
            {
                // The control may return a replacement instance; when it returns null, the old
                // stored item is kept.
                TItem replacement = control.UpdateAtIndex(index, item);
                if (replacement != null)
                {
                    items[index] = replacement;
                }

                // The item is struck from the untouched list by Equals on the new item, not by the
                // predicate; if Equals does not match, EndUpdates still removes the row.
                int uindex = this.untouchedItems.FindIndex(item.Equals);
                if (uindex >= 0)
                {
                    untouchedItems.RemoveAt(uindex);
                }
            }
            else
            {
                // Linear scan for the first item the new one comes before. With items A, C and new
                // item B, the index becomes 1; if nothing comes after it, B is appended.
                index = 0;
                foreach (var fi in this.items)
                {
                    if (item.ComesBefore(fi, this.sortOrder))
                    {
                        break;
                    }
                    ++index;
                }
                // The item list is changed first and the control second, at the same index, so
                // both keep the same order.
                this.items.Insert(index, item);
                // New items are never added to untouchedItems, so EndUpdates keeps them.
                control.InsertAtIndex(index, item);

            }
        }

        /// <summary>
        /// Add or update an item to the ListView
        /// </summary>
        /// <param name="item">The item to put in the list view.  If updating, the item should be logically the same thing when found with the TSortOrder passed in (but might be different like the FeatureAlertText when an item starts expiring instead of being valid).</param>
        public void Update(TItem item)
        {
            // Matching uses the item's own Equals, so its type must define Equals by logical
            // identity.
            this.UpdateWithPredicate(item, item.Equals);
        }

        /// <summary>
        /// Complete changes to the list view - any untouched items will be removed
        /// </summary>
        public void EndUpdates()
        {
            // Each item is looked up again by its index, because removals shift the positions of
            // the items after it.
            foreach (var old in this.untouchedItems)
            {
                int index = this.items.FindIndex(old.Equals);
                if (index >= 0)
                {
                    this.items.RemoveAt(index);
                    control.RemoveAtIndex(index);
                }
            }
        }

        /// <summary>
        /// Returns the live internal list; changing it outside this class breaks the match with the
        /// control.
        /// </summary>
        public List<TItem> GetItems()
        {
            return items;
        }

        // Private Data
        /// <summary>
        /// The current sortable items in the control (not in terms of Windows items or columns, but logical items like Features).
        /// </summary>
        /// <remarks>Should be the same as the View's Items.Count, but easier to test with.</remarks>
        private List<TItem> items = new List<TItem>();

        /// <summary>
        /// A manager for the View that this wrapper helps manage.
        /// </summary>
        private IListFacade<TItem> control;

        /// <summary>
        /// The current logical order that the items are stored in.
        /// </summary>
        private TSortOrder sortOrder;

        /// <summary>
        /// Temporary list to keep untouched items.  Cleared in BeginUpdates, and any left at the end are removed in EndUpdates.
        /// </summary>
        private List<TItem> untouchedItems = new List<TItem>();
    }

}
