using System;
using TorvaZa.SolviTo.FTACore;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The features that are being presented are the ones resulting from the find activation
    /// operation.
    /// </summary>
    public class ListFacadeFindActivations : IListFacade<FeatureInfo>
    {
        private CustomDataGrid grid;
        public ListFacadeFindActivations(CustomDataGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Modify cells that display the in-use and borrowed, and available counts.
        /// </summary>
        private void UpdateCounts(DataGridViewRow row, FeatureInfo feature)
        {
            // Not-served features skip every count, so the total, in-use and borrowed cells all
            // read not applicable.
            if (feature.IsNotServed)
            {
                // Features that are not served do not have any of the count attributes.
                row.Cells["colActTotal"].Value = Strings.NotApplicableAbbr;
                row.Cells["colActInUse"].Value = Strings.NotApplicableAbbr;
                row.Cells["colActBorrowed"].Value = Strings.NotApplicableAbbr;
            }
            else
            {
                // If the activation is node locked, it does not have in-use or available counts.
                if (feature.IsNodeLocked)
                {
                    row.Cells["colActTotal"].Value = Strings.NotApplicableAbbr;
                    row.Cells["colActInUse"].Value = Strings.NotApplicableAbbr;
                }
                else
                {
                    // Available, including floating use activations.
                    row.Cells["colActTotal"].Value = feature.AvailableCount.ToString();

                    if (feature.TotalUseCount > 0)
                    {
                        // Convert the cell into a link cell.
                        // The displayer can click on the cell and get a proper list of the 
                        // checked-out activations.
                        DataGridViewLinkCell cell = new DataGridViewLinkCell();
                        cell.TrackVisitedState = false;
                        // The plain cell already in the column is disposed before being replaced,
                        // because the row keeps only one cell per column and the old one is
                        // dropped.
                        row.Cells["colActInUse"].Dispose();
                        row.Cells["colActInUse"] = cell;
                        row.Cells["colActInUse"].ToolTipText = Strings.ToolTipClickToDisplayUsageDetails;
                    }
                    // The count is written after any cell swap so the new link cell receives the
                    // value; setting it first would lose it with the discarded cell.
                    row.Cells["colActInUse"].Value = feature.TotalUseCount.ToString();
                }

                uint borrowed = feature.BorrowedUseCount;
                // A borrowed count is shown when borrowing is allowed at all or something is
                // already borrowed; otherwise the column reads not applicable.
                if (feature.MaxBorrowHours > 0 || borrowed > 0)
                {
                    if (borrowed > 0)
                    {
                        DataGridViewLinkCell cell = new DataGridViewLinkCell();
                        cell.TrackVisitedState = false;
                        row.Cells["colActBorrowed"].Dispose();
                        row.Cells["colActBorrowed"] = cell;
                        row.Cells["colActBorrowed"].ToolTipText = Strings.ToolTipClickToDisplayBorrowDetails;
                    }
                    // Reads BorrowedUseCount again rather than the local copy; both hold the same
                    // value here.
                    row.Cells["colActBorrowed"].Value = feature.BorrowedUseCount.ToString();
                }
                else
                    row.Cells["colActBorrowed"].Value = Strings.NotApplicableAbbr;
            }
        }

        #region IListFacade<Feature> Members

        /// <summary>
        /// Insert the feature as a row into the list at the designated index
        /// </summary>
        public void InsertAtIndex(int index, FeatureInfo feature)
        {
            // Inserts one empty row first; every later step addresses it by the same index, so the
            // index must stay valid for the whole call.
            grid.Rows.Insert(index, 1);

            // A feature carrying an error gets placeholder text in every column and returns early,
            // so it never gets a Tag and UpdateAtIndex will later find no FeatureInfo on it.
            if (feature.Error != null)
            {
                grid.Rows[index].Cells["colActProduct"].Value = Strings.InvalidCodeMeterActivation;
                grid.Rows[index].Cells["colProductVersion"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActActivation"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActVersion"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActSerialNumber"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActLocation"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActExpires"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActTotal"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActInUse"].Value = Strings.NotApplicableAbbr;
                grid.Rows[index].Cells["colActBorrowed"].Value = Strings.NotApplicableAbbr;
                return;
            }

            if (feature.IsExpired)
            {
                CustomDataGrid.SetRowState(grid.Rows[index], CustomDataGrid.RowState.Deemphasized);
                if (feature.ExpiryDate != null)
                {
                    DateTime date = feature.ExpiryDate.Value;
                    // The expiry date is converted to local time for the warning text, but the
                    // Expires column further down shows it unconverted.
                    date = date.ToLocalTime();

                    grid.Rows[index].ErrorText = string.Format(Strings.ExpiredWarning, date.ToLongDateString());
                }
            }
            else
            {
                // A start date later than now marks the row as not yet started; otherwise a
                // CodeMeter licence in underrun is greyed, with or without a start date.
                if (feature.StartDate != null && feature.StartDate.Value > System.DateTime.Now)
                {
                    DateTime date = feature.StartDate.Value;
                    CustomDataGrid.SetRowState(grid.Rows[index], CustomDataGrid.RowState.Deemphasized);
                    grid.Rows[index].ErrorText = string.Format(Strings.NotYetStartedWarning, date.ToLongDateString());
                }
                else if (feature.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter)
                {
                    FeatureInfoCm f = feature as FeatureInfoCm;
                    if (f != null && f.Underrun)
                    {
                        CustomDataGrid.SetRowState(grid.Rows[index], CustomDataGrid.RowState.Deemphasized);
                        // UnderrunCount is placed into the localized message as its first
                        // format argument.
                        grid.Rows[index].ErrorText = string.Format(Strings.CMLicenseUnderrunError, f.UnderrunCount);
                    }
                }
            }

            grid.Rows[index].Cells["colActProduct"].Value = feature.ProductName;
            grid.Rows[index].Cells["colProductVersion"].Value = feature.ProductVersion;
            grid.Rows[index].Cells["colActActivation"].Value = feature.FeatureName;
            grid.Rows[index].Cells["colActVersion"].Value = feature.Version;
            grid.Rows[index].Cells["colActSerialNumber"].Value = feature.SerialNumber;
            grid.Rows[index].Cells["colActLocation"].Value = feature.Server;
            UpdateCounts(grid.Rows[index], feature);

            if (feature.ExpiryDate != null)
            {
                DateTime date = feature.ExpiryDate.Value;
                grid.Rows[index].Cells["colActExpires"].Value = date.ToShortDateString();
            }
            else if (feature.IsBorrowed && feature.BorrowEndTime != null)
            {
                DateTime date = feature.BorrowEndTime.Value;
                grid.Rows[index].Cells["colActExpires"].Value = date.ToLocalTime().ToShortDateString();
            }
            else
                grid.Rows[index].Cells["colActExpires"].Value = Strings.NotApplicableAbbr;

            // Store the feature in the tag as a pointer to the actual object.
            grid.Rows[index].Tag = feature;
        }

        /// <summary>
        /// Modifies the content at the given index with the new contents.
        /// </summary>
        /// <returns>A coalesced feature info instance.</returns>
        public FeatureInfo UpdateAtIndex(int index, FeatureInfo feature)
        {
            //Update the value in the cell.
            DataGridViewRow row = grid.Rows[index];

            // The row's Tag holds the feature placed there by InsertAtIndex; rows inserted for
            // errored features have no Tag and end up here.
            FeatureInfo currentFeature = (row.Tag as FeatureInfo);
            if (currentFeature == null)
            {
                Tracer.TraceCritical("ListFacadeFindActivations.UpdateAtIndex: expected DataGridViewRow to have Tag property to be type FeatureInfo");
                return null;
            }

            // Coalesce merges the stored feature with the incoming one; a null result means
            // nothing changed and the row is left untouched.
            FeatureInfo newFeature = currentFeature.Coalesce(feature);

            // Null value means there is no new feature!
            if (newFeature != null)
            {
                UpdateCounts(row, newFeature);
                // The merged feature replaces the Tag so the next update coalesces against the
                // latest state.
                grid.Rows[index].Tag = newFeature;

                if (newFeature.UnderlyingTechnology == FeatureInfo.Technology.CodeMeter)
                {
                    FeatureInfoCm fcm = newFeature as FeatureInfoCm;
                    if (fcm != null && fcm.Underrun)
                    {
                        // On update an underrun row is greyed out only when nothing is available,
                        // unlike InsertAtIndex, which greys every underrun row; the error text is
                        // set in both cases.
                        if (newFeature.AvailableCount == 0)
                            CustomDataGrid.SetRowState(grid.Rows[index], CustomDataGrid.RowState.Deemphasized);

                        grid.Rows[index].ErrorText = string.Format(Strings.CMLicenseUnderrunError, fcm.UnderrunCount);
                    }
                }
            }

            return newFeature;
        }

        /// <summary>
        /// Remove the row at the given index.
        /// </summary>
        public void RemoveAtIndex(int index)
        {
            grid.Rows.RemoveAt(index);
        }

        /// <summary>
        /// Clear the entire view of its rows/content.
        /// </summary>
        public void Clear()
        {
            grid.Rows.Clear();
        }

        #endregion
    }
}
