using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Using the current controller context, what type of operation are we in.
    /// </summary>
    public enum DataTransportContext
    {
        /// <summary>
        /// A zero-valued default, so a new or reset context reads as NotInitialized.
        /// </summary>
        NotInitialized,                 // Used as a default before we set a value, no batch operations are associated with the collection
        DisconnectedGet,                // List contains Binding and/or Receipt objects to -> Request and/or Receive
        DisconnectedRehost,             // List contains Rehost and/or Receipt objects to do NLA shuffle on user d.b.
        DisconnectedRefresh,            // List contains Refresh and/or Receipt objects to readjust current license inventory.
        /// <summary>
        /// The borrow-by-file and return-by-file members follow the order of their wizard pages, so
        /// keep them grouped and in sequence.
        /// </summary>
        BorrowByFileGet,                // BorrowByFileSetup (get TransportFile.cf from server)
        BorrowByFileUpdate,             // BorrowByFileSelect (borrow - Workset), BorrowByFileSetTerm (borrow), BorrowByFileImportUpdateCreateReceipt
        BorrowByFileImport,             // BorrowByFileImportReceipt (get update from local disk, shows Borrow.receiptFile.cf)
        BorrowByFileReceipt,            // BorrowByFileDambaReceipt, BorrowByFileCreateDataFile
        ReturnByFileSelect,             // ReturnByFileSetup (create a Workset)
        ReturnByFileUpdate,             // ReturnByFileSelect (special path with only CommonContext.Update and ContainerUpdate.Borrow/Import contexts, Update.TransportFile.cf).
        ReturnByFileImport,             // ReturnByFileImportResult (get the results from the server), ReturnByFileImportContextCreateUpdate
        ReturnByFileReceipt             // ReturnByFileCreateDataFile
    };

    /// <summary>
    /// Manipulate ListViews using identifiers instead of pointers or indices - as the actual ListView items can change when the
    /// containing ListView is being sorted.
    /// </summary>
    public interface IListFacade<TItem> where TItem : class
    {
        /// <summary>
        /// The index is a position in the presenter's logical list; implementations must keep rows
        /// in the same order.
        /// </summary>
        void InsertAtIndex(int index, TItem item);
        void RemoveAtIndex(int index);
        /// <summary>
        /// Returning null means the presenter keeps its stored item and does not take a
        /// replacement.
        /// </summary>
        TItem UpdateAtIndex(int index, TItem item);
        void Clear();
    }

    /// <summary>
    /// Interface to be implemented by the presenter versions of the view code.  Available to the background API
    /// thread to give status info.in the installer application.
    /// </summary>
    public interface IResultReporter
    {
        /// <summary>
        /// Add a text snippet in the list view
        /// </summary>
        /// <param name="resultText">A text snippet in the list view that is not presentation only.</param>
        void AddResult(string resultText);

        /// <summary>
        /// Add a text snippet in the list view
        /// </summary>
        /// <param name="resultText">A text snippet in the list view that is not presentation only.</param>
        void AddResultAsync(string resultText);
    }

    /// <summary>
    /// Functions required in the UI for the ViewCode to pass information.
    /// </summary>
    public interface IView
    {
        #region Public Methods/Data

        /// <summary>
        /// Used by OnSetBorrows to spawn a dialog box that tells the user what was done - using this as a Control for the view.Invoke call.
        /// </summary>
        Control InvocationControl { get; }

        /// <summary>
        /// Called when entering or leaving the borrow screen to control the borrow button enable state.
        /// </summary>
        /// <remarks>The user should only be able to press Refresh when they know refreshing will be successful (not necessarily, but only when we say they can).</remarks>
        /// <param name="shouldEnable">TRUE when conditions are met to allow refresh, FALSE if UI should disallow refresh.</param>
        void SetRefreshFeaturesEnabled(bool shouldEnable);

        /// <summary>
        /// Used by GetBorrowedFeatures to load list view with features the user already has borrowed - will call GetBorrowFeaturs (virtual and implement on client) to populate the grid.
        /// </summary>
        void SetBorrowedFeatures(List<FeatureInfo> features);

        /// <summary>
        /// FOR USE WITH THE NEW ListPresentationModel
        /// </summary>
        IListFacade<FeatureInfo> ListBorrow { get; }

        /// <summary>
        /// FOR USE WITH THE NEW ListPresentationModel
        /// </summary>
        IListFacade<FeatureInfo> ListReturn { get; }

        /// <summary>
        /// FOR USE WITH THE NEW ListPresentationModel
        /// </summary>
        IListFacade<FeatureInfo> ListFindActivations { get; }


        #endregion

        // Progress form (simple)
        #region Implemeneted

        /// <summary>
        /// Call this function first to create the progress form UI using the supplied caption on the title bar.
        /// </summary>
        void ProgressFormCreate(string caption);

        /// <summary>
        /// Call this function first (after ProgressFormCreate) if the progress form is going to be indeterminate.  Show the supplied string as the first status line for the progress form.
        /// </summary>
        void ProgressFormIndeterminateCreate(string caption, string initialStatus);

        /// <summary>
        /// Call this method (after calling ProgressFormCreate) to invoke the progress form as a modal UI.  If we return from this method, it means the form was closed (error'd or otherwise).
        /// </summary>
        void ProgressFormShowModal();

        /// <summary>
        /// Call this method to wait for the progress form to load (when its updating UI is ready to go).
        /// </summary>
        void ProgressFormWaitForLoad();

        /// <summary>
        /// Check to see if the user has hit the Cancel button on our progress form.
        /// </summary>
        Boolean ProgressFormUserCanceled { get; }

        /// <summary>
        /// Call this method to update the user UI on progress (called during long-running operations).
        /// </summary>
        /// <param name="message">A status line to show to the user (this should be a new string every time, and explicitly 'Complete' at the end.</param>
        /// <param name="percentDone">A reflection of how far we've come in 0 - 100 scale (255 if indeterminate).</param>
        void ProgressFormReportProgress(string message, int percentDone);
        /// <summary>
        /// Call this method to update the user UI on progress (called during long-running operations).
        /// </summary>
        /// <param name="message">A status line to show to the user (this should be a new string every time, and explicitly 'Complete' at the end.</param>
        void ProgressFormUpdateProgress(string message);

        /// <summary>
        /// Adds a line of result text to the open progress form; ProgressFormCreate has to be
        /// called first.
        /// </summary>
        void ProgressFormAddResult(string result);

        /// <summary>
        /// Call this method when command is complete - and we want to pop back to the main form in AutorunManager.  Simply closes the form.
        /// </summary>
        void ProgressFormClose();

        /// <summary>
        /// The page has to be a PageID member; the presenter asks for navigation through
        /// OnNavigationRequest.
        /// </summary>
        void NavigateToPage(PageID page);

        #endregion

        /// <summary>
        /// Called when the user has selected the Help menu-Contents to show the contents help file.
        /// </summary>
        /// <param name="helpFile">Name of the help file being requested.</param>
        void ShowHelp(String helpFile);

    }
}
