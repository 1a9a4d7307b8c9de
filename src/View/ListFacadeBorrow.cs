/*
 * Shows license features in a DataGridView for the borrow list and implements IListFacade so a
 * caller can insert, update, remove or clear rows by index. Each row keeps its FeatureInfo in Tag.
 * InsertAtIndex fills every column, including a per-row destination combo cell built from the
 * feature's technology and transfer destinations. UpdateAtIndex merges a new feature into the
 * tagged one through CoalesceForBorrow and refreshes only the counts and expiry cells, so source
 * and destination stay as they were when the row was inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class ListFacadeBorrow : IListFacade<FeatureInfo>
    {
        private DataGridView grid;

        public ListFacadeBorrow(DataGridView control)
        {
            grid = control;
        }

        #region Helper methods
        /// <summary>
        /// Both InsertAtIndex and UpdateAtIndex call this, so it is the one place where a feature's
        /// counts and expiry reach the colTotal, colInUse and colExpires cells.
        /// </summary>
        private void UpdateCountsAndExpirationDate(DataGridViewRow row, FeatureInfo feature)
        {
            // Not-served and node-locked features show no counts; every feature gets its expiry.
            if (feature.IsNotServed)
            {
                row.Cells["colTotal"].Value = Strings.NotApplicableAbbr;
                row.Cells["colInUse"].Value = Strings.NotApplicableAbbr;
            }
            else if (feature.IsNodeLocked)
            {
                row.Cells["colTotal"].Value = Strings.NotApplicableAbbr;
                row.Cells["colInUse"].Value = Strings.NotApplicableAbbr;
            }
            else
            {
                row.Cells["colTotal"].Value = feature.AvailableCount.ToString();
                row.Cells["colInUse"].Value = feature.TotalUseCount.ToString();
            }

            if (feature.ExpiryDate != null)
            {
                DateTime expiryDate = feature.ExpiryDate.Value;
                row.Cells["colExpires"].Value = expiryDate.ToShortDateString();
            }
            else
            {
                row.Cells["colExpires"].Value = Strings.NotApplicableAbbr;
            }
        }

        private void UpdateDestination(DataGridViewRow row, FeatureInfo feature)
        {
            // The cast throws InvalidCastException unless the grid's colDestination column holds
            // combo-box cells.
            DataGridViewComboBoxCell destinationCell = (DataGridViewComboBoxCell)row.Cells["colDestination"];

            var destinationList = new BindingCollection();

            // A Flex feature gets one fixed choice, the local computer. It is shown as plain
            // read-only text with no drop-down button.
            if (feature.UnderlyingTechnology == FeatureInfo.Technology.Flex)
            {
                var destinationText = new List<string>();

                destinationText.Add(CoreStrings.BindingDescrThisComputer);

                destinationCell.DataSource = destinationText;

                row.Cells["colDestination"].Value = destinationText[0];

                destinationCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                destinationCell.ReadOnly = true;
                return;
            }

           
            // Only a FeatureInfoCm supplies transfer destinations; any other feature keeps the
            // collection created above.
            var featureCm = feature as FeatureInfoCm;
            if (featureCm != null)
            {
                destinationList = featureCm.TransferDestinations;
            }
            // If TransferDestinations is null, the destination cell is left as it is.
            if (destinationList != null)
            {
                List<BindingInfo> destinations = destinationList.CodeMeterEnumerator.ToList<BindingInfo>();

                // An empty list takes precedence over the borrowable check. For example, two
                // destinations with IsBorrowable false shows AlreadyBorrowed, while zero
                // destinations shows NoValidDestination whatever IsBorrowable is.
                if (destinations.Count == 0 || !feature.IsBorrowable)
                {
                    var text = new List<string>();
                    
                    if (destinations.Count == 0)
                    {
                        text.Add(Strings.NoValidDestination);
                    }
                    else
                    {
                        text.Add(Strings.AlreadyBorrowed);
                    }

                    destinationCell.DataSource = text;

                    row.Cells["colDestination"].Value = text[0];

                    destinationCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    destinationCell.ReadOnly = true;

                    return;
                }

                // The BindingInfo objects are bound with LocationIdentifier as both value and
                // display member, so the cell value is the identifier string of the chosen entry.
                // It defaults to the first one.
                destinationCell.DataSource = destinations;

                row.Cells["colDestination"].Value = destinations[0].LocationIdentifier;
                destinationCell.ValueMember = "LocationIdentifier";
                destinationCell.DisplayMember = "LocationIdentifier";

                // With one destination there is nothing to choose, so the cell is made read-only
                // without a button. Two or more show a drop-down.
                if (destinations.Count <= 1)
                {
                    destinationCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    destinationCell.ReadOnly = true;
                }
                else
                {
                    destinationCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                }
            }
        }
        #endregion

        #region IListFacade<FeatureInfo> Members

        /// <summary>
        /// Inserting at index moves the existing rows at and after it down by one. The index must
        /// be between 0 and Rows.Count.
        /// </summary>
        public void InsertAtIndex(int index, FeatureInfo feature)
        {
            grid.Rows.Insert(index, 1);
            DataGridViewRow row = grid.Rows[index];

            row.Cells["colProduct"].Value = feature.ProductName;
            row.Cells["colActivation"].Value = feature.FeatureName;
            row.Cells["colVersion"].Value = feature.Version;
            // The source is the local-computer label when the feature is on this machine,
            // otherwise its server name. A CodeMeter feature overrides either with its Source
            // location identifier.
            string source = feature.IsItMe() ? Strings.DestinationLocalComputer :  feature.Server;

            var featureCm = feature as FeatureInfoCm;
            if (featureCm != null)
            {
                source = featureCm.Source.LocationIdentifier;
            }
            row.Cells["colSource"].Value = source;
            UpdateCountsAndExpirationDate(row, feature);

            if (feature.ExpiryDate != null)
            {
                DateTime expiryDate = feature.ExpiryDate.Value;
                row.Cells["colExpires"].Value = expiryDate.ToShortDateString();
            }
            else
            {
                row.Cells["colExpires"].Value = Strings.NotApplicableAbbr;
            }

            // UpdateAtIndex reads this tag later to merge in updates.
            row.Tag = feature;
            UpdateDestination(row, feature);
        }

        /// <summary>
        /// Returns the merged feature. It returns null when the row's Tag is not a FeatureInfo
        /// (this is logged as critical) or when CoalesceForBorrow returns null. In both cases the
        /// row is left unchanged.
        /// </summary>
        public FeatureInfo UpdateAtIndex(int index, FeatureInfo feature)
        {
            DataGridViewRow row = grid.Rows[index];
            var currentFeature = row.Tag as FeatureInfo;
            if (currentFeature == null)
            {
                Tracer.TraceCritical("ListFacadeBorrow.UpdateAtIndex: expected DataGridViewRow to have Tag property to be type FeatureInfo");
                return null;
            }

		    FeatureInfo mergedFeature = currentFeature.CoalesceForBorrow(feature);

		    if (mergedFeature != null)
            {
			    UpdateCountsAndExpirationDate(row, mergedFeature);
			    row.Tag = mergedFeature;
		    }
		    return mergedFeature;
        }

        public void RemoveAtIndex(int index)
        {
            grid.Rows.RemoveAt(index);
        }

        public void Clear()
        {
            grid.Rows.Clear();
        }
        #endregion
    }
}
