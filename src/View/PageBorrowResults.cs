/*
 * Wizard step page that lists the features borrowed successfully. Each activation rebuilds the
 * grid from the action handler's successful borrows and sorts it by activation name. Each term
 * limit is first filled with an estimate: the current time plus the handler's borrow hours.
 * SetBorrowedFeatures can later replace those estimates with actual end times, matched by feature
 * name, so it only has an effect after the rows have been filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;
using System.ComponentModel;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageBorrowResults : PageBaseStepper
    {
        #region Constructors
        public PageBorrowResults(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleBorrowResults; }
        }

        public override PageID GetPageID
        {
            get { return PageID.BorrowResults; }
        }
        #endregion

        #region Event Handlers

        public override void PageDidBecomeActive()
        {
            ClearHistory();

            // Estimated end time. For example, 48 borrow hours requested at 10:00 on a Monday
            // gives 10:00 on Wednesday, and every row shows this same string.
            DateTime borrowEndTime = DateTime.Now + new TimeSpan(actionHandler.OnGetBorrowHours(), 0, 0);
            string borrowTimeString = String.Format("{0} {1}", borrowEndTime.ToShortDateString(), borrowEndTime.ToShortTimeString());

            // The grid is cleared before the null check, so a null result leaves an empty grid
            // instead of the previous results.
            gridResults.Rows.Clear();

            var successfulBorrows = actionHandler.OnGetSuccessfulBorrows();

			if (successfulBorrows == null)
				return;

			foreach (FeatureInfo feature in successfulBorrows)
            {
                var i = gridResults.Rows.Add();
                DataGridViewRow row = gridResults.Rows[i];
				// Every row gets the image at index 2 of the image list.
				row.Cells["colBorrowerIcon"].Value = imageList.Images[2];
				row.Cells["colProduct"].Value = feature.ProductName;
				row.Cells["colActivation"].Value = feature.FeatureName;
                row.Cells["colTermLimit"].Value = borrowTimeString;
                string source = feature.IsItMe() ? Strings.DestinationLocalComputer : feature.Server;

                var featureCm = feature as FeatureInfoCm;
                if (featureCm != null)
                {
                    source = featureCm.Source.LocationIdentifier;
                }

                row.Cells["colSource"].Value = source;

                // A CodeMeter feature shows the destination that was selected for it; any other
                // technology shows the local computer.
                if (feature.UnderlyingTechnology == FeatureInfo.Technology.Cm)
                { 
                    row.Cells["colDestination"].Value = featureCm.SelectedDestination.LocationIdentifier;
                }
                else
                {
                    row.Cells["colDestination"].Value = CoreStrings.BindingDescrThisComputer;
                }
            }

		
				// Only reached when the list is not null. Rows are ordered by activation name,
				// ascending.
				gridResults.Sort( gridResults.Columns["colActivation"], ListSortDirection.Ascending );
        }

		/// <summary>
		/// Updates the results of the borrow step with the features passed in.
		/// </summary>
		/// <param name="features">The borrowed features, they must have BorrowStartTime populated</param>
		public void SetBorrowedFeatures( List<FeatureInfo> features )
		{
			// Rows are matched by the activation cell text. Among features with that name that
			// have a start time, the latest start wins. For example, with starts at 09:00 and
			// 11:00, the 11:00 feature's end time is used, and on a tie the later list entry wins.
			// Rows with no match, or whose winner has no end time, keep the estimate.
			foreach( DataGridViewRow row in gridResults.Rows )
			{
				string featureName = row.Cells["colActivation"].Value as String;
				List<FeatureInfo> fis = features.FindAll( f => f.FeatureName == featureName && f.BorrowStartTime.HasValue );
				if( fis != null && 0 < fis.Count )
				{
					FeatureInfo latest = fis.Aggregate( ( maxFeature, nextFeature ) => maxFeature.BorrowStartTime.Value > nextFeature.BorrowStartTime.Value ? maxFeature : nextFeature );
					if( latest != null && latest.BorrowEndTime.HasValue )
					{
						// ToLocalTime treats Unspecified times as UTC and leaves Local times
						// unchanged.
						DateTime borrowTime = latest.BorrowEndTime.Value.ToLocalTime();
						string borrowTimeString = String.Format("{0} {1}", borrowTime.ToShortDateString(), borrowTime.ToShortTimeString());
						row.Cells[ "colTermLimit" ].Value = borrowTimeString;
					}
				}
			}
		}

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
