/*
 * Exposes the main form and its wizard pages to the presenter through IView. The constructor
 * searches the form's whole control tree for four pages by name, requires exactly one match for
 * each, and wraps the activation grids of three of them in list facades. The progress methods
 * share the single progressForm field: ProgressFormCreate or ProgressFormIndeterminateCreate must
 * run first, and until then every other progress call does nothing. ProgressFormShowModal blocks
 * until the dialog closes, then disposes the form and clears the field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class ViewFacade : IView
    {
        FormMain view;
        PageBorrowSelect pageBorrowSelect;
        PageReturnSelect pageReturnSelect;
        PageFindActivations pageFindActivations;
        PageBorrowResults pageBorrowResults;

        IListFacade<FeatureInfo> listBorrow;
        IListFacade<FeatureInfo> listReturn;
        IListFacade<FeatureInfo> listFindActivations;

        ProgressFormBase progressForm;

        public ViewFacade(FormMain view, IUserActionHandler actionHandler)
        {
            this.view = view;

            Control[] controlArray;

            // Passing true searches all nested child controls, so a page placed deep inside panels
            // or steppers is still found.
            controlArray = view.Controls.Find("PageFindActivations", true);
            if (controlArray.Length < 1) throw new Exception("PageFindActivations missing");
            if (controlArray.Length > 1) throw new Exception("More than one instance of PageFindActivations found");
            // Only the name is matched; `as` gives null rather than throwing if the control with
            // that name is of another type.
            pageFindActivations = controlArray[0] as PageFindActivations;

            controlArray = view.Controls.Find("PageBorrowSelect", true);
            if (controlArray.Length < 1) throw new Exception("PageBorrowSelect missing");
            if (controlArray.Length > 1) throw new Exception("More than one instance of PageBorrowSelect found");
            pageBorrowSelect = controlArray[0] as PageBorrowSelect;

            controlArray = view.Controls.Find("PageReturnSelect", true);
            if (controlArray.Length < 1) throw new Exception("PageReturnSelect missing");
            if (controlArray.Length > 1) throw new Exception("More than one instance of PageReturnSelect found");
            pageReturnSelect = controlArray[0] as PageReturnSelect;

            controlArray = view.Controls.Find("PageBorrowResults", true);
            if (controlArray.Length < 1) throw new Exception("PageBorrowResults missing");
            if (controlArray.Length > 1) throw new Exception("More than one instance of PageBorrowResults found");
            pageBorrowResults = controlArray[0] as PageBorrowResults;

            // Must come after the page lookups, since each facade wraps a grid owned by one of the
            // pages found above.
            listBorrow = new ListFacadeBorrow(pageBorrowSelect.DataGridActivations);
            listReturn = new ListFacadeReturn(pageReturnSelect.DataGridActivations);
            listFindActivations = new ListFacadeFindActivations(pageFindActivations.DataGridActivations);
        }

        #region IView
        public Control InvocationControl
        {
            // The main form is returned, so callers can use it to marshal work onto its UI thread.
            get { return view; }
        }

        public void NavigateToPage(PageID pageID)
        {
            view.NavigateTo(pageID);
        }

        public void ShowHelp(string helpURL)
        {
            // Only a path to an existing local file opens help; any other value shows an error box
            // owned by the main form.
            if (System.IO.File.Exists(helpURL))
                Help.ShowHelp(view, helpURL);
            else
                MessageBox.Show(view, Strings.HelpErrorFileNotFound, Strings.HelpErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ProgressFormCreate(string caption)
        {
            // Replaces whatever form the field held before, so later progress calls act only on
            // the most recently created form.
            progressForm = new ProgressForm(caption);
        }

        public void ProgressFormIndeterminateCreate(string caption, string initialStatus)
        {
            progressForm = new ProgressFormIndeterminate(caption, initialStatus);
        }

        /// <summary>
        /// This function doesn't return until the form is closed.
        /// </summary>
        public void ProgressFormShowModal()
        {
            if (progressForm != null)
            {
                // ShowDialog blocks this thread until the form closes; clearing the field
                // afterwards turns later progress calls into no-ops until the next create.
                progressForm.ShowDialog(view);
                progressForm.Dispose();
                progressForm = null;
            }
        }

        /// <summary>
        /// This function waits until we know the progressForm is ready to receive update calls.
        /// </summary>
        public void ProgressFormWaitForLoad()
        {
            if (progressForm == null) return;

            // Spins without sleeping until the form reports it has loaded; returns at once when no
            // form has been created.
            while (false == progressForm.IsFormLoaded) { }
        }

        public bool ProgressFormUserCanceled
        {
            get
            {
                // Reports false, not canceled, when no progress form exists.
                return ((progressForm != null) && (progressForm.IsCanceled));
            }
        }

        public void ProgressFormReportProgress(string message, int percentDone)
        {
            if (progressForm != null)
            {
                // The maximum is fixed at 100, so percentDone is a plain percentage; for example
                // 45 reports 45 of 100.
                progressForm.ReportProgress(message, percentDone, 100);
            }
        }

        public void ProgressFormUpdateProgress(string message)
        {
            if (progressForm != null)
            {
                progressForm.UpdateProgress(message);
            }
        }

        public void ProgressFormAddResult(string result)
        {
            if (progressForm != null)
            {
                progressForm.AddResultAsync(result);        //use async because we don't care if we wait or not
            }
        }

        public void ProgressFormClose()
        {
            if (progressForm != null)
            {
                // ProgressFormShowModal returns only once the form has closed.
                progressForm.ThreadSafeClose();
            }
        }

        public void SetRefreshFeaturesEnabled(bool shouldEnable)
        {
            pageFindActivations.RefreshButtonEnable = shouldEnable;
        }

        public void SetBorrowedFeatures(List<FeatureInfo> features)
        {
            // The same list instance is handed to all three pages, so they show one shared set of
            // borrowed features.
            this.pageBorrowSelect.SetBorrowedFeatures(features);
            this.pageReturnSelect.SetBorrowedFeatures(features);
            this.pageBorrowResults.SetBorrowedFeatures(features);
        }

        public IListFacade<FeatureInfo> ListBorrow
        {
            get { return listBorrow; }
        }

        public IListFacade<FeatureInfo> ListReturn
        {
            get { return listReturn; }
        }

        public IListFacade<FeatureInfo> ListFindActivations
        {
            get { return listFindActivations; }
        }
        #endregion
    }
}
