using System.Windows.Forms;

using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // This class insulates the Presenter from the View.  The control contents are view-specific and therefore
    // should not be manipulated directly by the Presenter.  In its stead, we pass the data to the Presenter.
    // The presenter will generate paints that match the DataGrid Control Rows. Thus, the Presenter is View-agnostic.
    public class ListFacadeReturn : IListFacade<FeatureInfo>
    {
        private DataGridView grid;

        public ListFacadeReturn(DataGridView control)
        {
            grid = control;
        }

        /// <summary>
        /// Inserts one blank row at index and then fills it. The FeatureInfo goes in Tag because
        /// UpdateAtIndex reads it back from there.
        /// </summary>
        public void InsertAtIndex(int index, FeatureInfo feature)
        {
            grid.Rows.Insert(index, 1);
            DataGridViewRow row = grid.Rows[index];
            row.Cells["colProduct"].Value = feature.ProductName;
            row.Cells["colActivation"].Value = feature.FeatureName;
            // For a FeatureInfoCm, this default is always replaced by its source location
            // identifier.
            string source = feature.IsItMe() ? Strings.DestinationLocalComputer : feature.Server;
            FeatureInfoCm featureCm = feature as FeatureInfoCm;
            if(featureCm != null)
            {
                source = featureCm.Source.LocationIdentifier;
            }
            row.Cells["colSource"].Value = source;
            // Without an expiry date, the cell shows the not-applicable abbreviation instead of
            // staying empty.
            if(feature.ExpiryDate.HasValue) { 
                row.Cells["colReturnDate"].Value = feature.ExpiryDate.Value.ToShortDateString();
            }
            else
            {
                row.Cells["colReturnDate"].Value = Strings.NotApplicableAbbr;
            }
            row.Tag = feature;
        }

        /// <summary>
        /// Returns null and leaves the row alone when Tag holds no FeatureInfo or coalescing yields
        /// null. Otherwise the merged feature replaces the Tag.
        /// </summary>
        public FeatureInfo UpdateAtIndex(int index, FeatureInfo feature)
        {
            DataGridViewRow row = grid.Rows[index];
            if (!(row.Tag is FeatureInfo previousFeature))
            {
                Tracer.TraceCritical("ListFacadeBorrow.UpdateAtIndex: expected DataGridViewRow to have Tag property to be type FeatureInfo");
                return null;
            }
            FeatureInfo updatedFeature = previousFeature.CoalesceForBorrow(feature);

            if (updatedFeature != null)
            {
                row.Tag = updatedFeature;
            }
            return updatedFeature;
        }

        public void RemoveAtIndex(int index)
        {
            grid.Rows.RemoveAt(index);
        }

        public void Clear()
        {
            grid.Rows.Clear();
        }
    }
}
