using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.DirectoryServices;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.View;
using TorvaZa.SolviTo.FTAManager.Presenter;
using System.IO;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// Enum to control connection type selection
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Unknown is the default value before the user picks a connection type.
        /// </summary>
        Unknown,
        InternetOnThisComputer,
        InternetOnAnotherComputer,
        NoInternet
    };

    /// <summary>
    /// Interface that defines all of the connections from the view to the controller (passed as a raw reference in the
    /// constructor of the View).  Notice these operations are void - any return values can come
    /// when the OnGetXXX function is called after a completed.  This facilitates asyncronous implementation, at least
    /// on the executive side during the construction process of the View.
    /// </summary>
    public interface IUserActionHandler
    {
        // Public properties

        /// <summary>
        /// Returns the location Activation tool will store the activation files.
        /// </summary>
        string LocalActivationFolder { get; }

        /// <summary>
        /// Returns the version of the FTACore used in Activation tool.
        /// </summary>
        string FTACoreVersion { get; }

        /// <summary>
        /// Returns the version of the FTABoostClient used in Activation tool.
        /// </summary>
        string FTABoostVersion { get; }

        /// <summary>
        /// Returns the version of the Flex used in Activation tool.
        /// </summary>
        string FLEXnetVersion { get; }

        /// <summary>
        /// Returns the version of the CodeMeter used in Activation tool.
        /// </summary>
        string CMVersion { get; }

        /// <summary>
        /// Return a full path and file name of where the data file should default to (if we don't have one).
        /// </summary>
        /// <returns></returns>
        string GetDefaultDataFileLocation();

        /// <summary>
        /// Called when the user selects the menu for 'view activation directory' and perform the appropriate action based
        /// on the user's context when making selection.
        /// </summary>
         void OnBrowseActivationDirectory(IWin32Window parentForm);

        /// <summary>
        /// Called when the user selects the menu to 'Find incoming license files' (browse the user's local drives for
        /// incoming SolviTo Service Platform floating/concurrent and node-locked license files, a.k.a., activation files.
        /// </summary>
        void OnBrowseDirectory(IWin32Window parentForm, string folder);

        /// <summary>
        /// Called when the user selects the menu to 'Open the TransportFile.cf as text', where TransportFile is TransportFile.cf,
        /// WorkfileBorrow.cf, and WorkfileReturn.cf.  Open the TransportData file and display as text
        /// </summary>
        void OnEditTextFile(IWin32Window parentForm, string folder, string file);

        /// <summary>
        /// Called when the user selects the menu to 'View diagnostics' in order to see a text view of the diagnostic data we'll send with activation/receipt files.
        /// </summary>
        void OnViewDiagnostics(IWin32Window parentForm);

        /// <summary>
        /// Allow in use details to be displayed (VIRTUAL, required only by TorvaZa.SolviTo.FTAManager.Presenter.IUserActionHandler)
        /// for the supplied FeatureInfo - which indicates who is using this feature (and what versions they are using).
        /// </summary>
        /// <param name="feature">Entry in the table we want to know who is using now</param>
        List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature);

        /// <summary>
        /// Allow borrow details to be displayed (VIRTUAL, required only by TorvaZa.SolviTo.FTAManager.Presenter.IUserActionHandler)
        /// for the supplied FeatureInfo - which indicates who has borrowed this feature.
        /// </summary>
        /// <param name="feature">Entry in the table we want to know who has borrowed</param>
        List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature);

        /// <summary>
        /// Get the start date of the feature as it exists on the server (used when the user sees an item is in use and they want to know the details).
        /// </summary>
        /// <param name="feature">The feature to get the date on.</param>
        /// <returns>Nullable, not null if found</returns>
        DateTime? GetBorrowStart(FeatureInfo feature);

        /// <summary>
        /// Used to load list view with features the user can borrow.  Logically looks at node locked activations to
        /// see if it looks like the node locked item is using a floating license.
        /// </summary>
        ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> OnGetFeatureListOnBorrowPage();

        /// <summary>
        /// Used to load list view with features the user can return.  Notice users CANNOT return node locked items,
        /// only borrowed floating/concurrent items (expirable and/or non-expirable).
        /// </summary>
        ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> OnGetFeatureListOnReturnPage();

        /// <summary>
        /// This function should return the file name for the update that was written (into the activation folder).  This function also
        /// has side effects.  The client of this function should assume the OnGetBorrowRequest and OnGetReturnRequest (as appropriate)
        /// should be called to verify whether the client wants this update as a borrow file or a return file.
        /// </summary>
        string OnWriteBorrowUpdate();

        /// <summary>
        /// Called by the View when the user completes a borrow request and the outgoing update file was successfully built.
        /// </summary>
        void OnFeatureBorrowRequested();

        /// <summary>
        /// Called by the View when the user completes a return request and the outgoing update file was successfully built.
        /// </summary>
        void OnFeatureReturnRequested(List<FeatureInfo> features);

        /// <summary>
        /// Called by the View when the user wants to change the borrow state (F3, Ins2 or Del3 specific feature(s)).
        /// </summary>
        /// <param name="parentForm">Used if we have to open a message box (to ask if the user wants to get moved from Ins2 to F3 or whatever).</param>
        /// <param name="list">List of references the the items we are going to try to set the borrows on.</param>
        void OnSetBorrows(IWin32Window parentForm, List<FeatureInfo> list);

        /// <summary>
        /// Used to get the Server's max value from the configuration file (pass as [0])
        /// </summary>
        int OnGetMaxBorrowHours();

        /// <summary>
        /// Used to measure the time left - uses seconds and then does the appropriate rounding (bug 325080).
        /// </summary>
        int GetHoursToExpiry(DateTime? date);

        /// <summary>
        /// Called by the View to set the borrow hours value on the Controller (we FORCE the user to set the global borrow hours
        /// when we move to the third page of borrow.... this is the method that does that).
        /// </summary>
        int OnGetBorrowHours();

        /// <summary>
        /// Called by the View to set the borrow hours value on the Controller (we FORCE the user to set the global borrow hours
        /// when we move to the third page of borrow.... this is the method that does that).
        /// </summary>
        void OnSetBorrowHours(int value);

        /// <summary>
        /// Called by the View when we get to the Borrow results and 'Return' page to get execution context (only look for
        /// borrows that return successfully).  This is loaded after the response from the server is available.
        /// </summary>
        List<FeatureInfo> OnGetSuccessfulBorrows();

        /// <summary>
        /// Called by the View when we get to the Return results page - to show a list of what a user successfully returned
        /// using RLM borrow API calls.  This is loaded after the response from the server is available.
        /// </summary>
        List<FeatureInfo> OnGetSuccessfulReturns();

        /// <summary>
        /// Called by the View when the user completes a refresh request and the outgoing update file was successfully built.
        /// </summary>
        void OnFeatureRefreshRequested();


        /// <summary>
        /// Called by the View when the user selects the CodeMeter Web Administration from Help Menu.
        /// </summary>
        void OnCMWebAdmin();

        /// <summary>
        /// Called after the Restart the server button is pressed.  This needs to report back in a few seconds if we
        /// are now running as a primary server or not!
        /// </summary>
        ServerStatus OnFNPServerGetStatus();

        /// <summary>
        /// Deletes any autorenewal notifications in the notification panel.
        /// </summary>
        void DeleteAutoRenewalNotifications();

        /// <summary>
        /// Called after the Restart the server button is pressed.  This needs to report back in a few seconds if we
        /// are now running as a primary server or not!
        /// </summary>
        ServerStatus OnCMServerGetStatus();

        /// <summary>
        /// Called when the ViewCode is starting the server (VIRTUAL, required only by Presenter.IUserActionHandler).  This
        /// is only supported and used by the Advanced tab UI (OnNavigation to PageID.Advanced) which should only appear when the
        /// executive is running in a service mode.
        /// </summary>
        void OnServerStartRequested();

        /// <summary>
        /// Called when the ViewCode is attempting to restart the server after the user sets a new search path (VIRTUAL, required only by
        /// Presenter.IUserActionHandler).  This is only supported and used by the Advanced tab UI (OnNavigation to PageID.Advanced)
        /// which should only appear when the executive is running in a service mode.
        /// </summary>
        void OnServerRefreshRequested(bool bRunAsServer, bool bRestartCMServer);

        /// <summary>
        /// Called when the ViewCode is attempting to set CodeMeter as the primary server
        /// </summary>
        void OnSetFavorCM(bool favorCM);

        /// <summary>
        /// Called when the ViewCode is attempting to restart the CodeMEter server.
        /// </summary>
        void RestartCodeMeter(bool? serveOnLan = null);

        /// <summary>
        /// Called when the ViewCode is attempting to jump to a new page
        /// </summary>
        void OnNavigationRequest(PageID pageID);

        /// <summary>
        /// Allows the View to request help.
        /// </summary>
        /// <param name="context">In decreasing order of importance, the context for this help request (NEVER EMPTY).</param>
        void OnHelpRequest(List<PageID> context);

        /// <summary>
        /// Allows the View to request the online doc for Learn More.
        /// </summary>
        /// <param name="context">In decreasing order of importance, the context for this help request (NEVER EMPTY).</param>
        void OnLearnMoreRequest(List<PageID> context);

        // Server Search Path
        // 
        // The search path is an ordered list of servers the Executive will use in
        // CodeMeter floating license activation operations.
        //

        /// <summary>
        /// The current server search path stored in the configuration file.
        /// </summary>
        PathList SearchPath { get; }

        /// <summary>
        /// Save the give search path as the current search path stored in the configuration file.
        /// </summary>
        /// <param name="searchPath">The search path to be saved as current in the configuration file.</param>
        void SaveSearchPath(PathList searchPath);

        /// <summary>
        /// Take the local and server paths and set the result to the new search path
        /// </summary>
        void OnMergeLocalPathsToDefault();

        /// <summary>
        /// Using the action code, activation handler, and search path, request the server to ping each computer 
        /// list in the search path to report back its status.
        /// </summary>
        void RequestServerStatusUpdate(string serverName);

        /// <summary>
        /// For each entry in the supplied path list, determine if it exists already (by value evaluation) and return
        /// dupe items groups in a list of lists.
        /// </summary>
        List<List<int>> OnValidateSearchPathForDuplicates(PathList workingPath);

        /// <summary>
        /// For the item in the list, determined if it duplicates any other -- we ignore all after it in the list!
        /// </summary>
        /// <param name="pathList">The working list that contains all items for the outcome (new path list).</param>
        List<int> ValidateRowForDuplicates(PathElement pathToCheck, PathList pathList);

        // Search for license files - public interface(s)

        /// <summary>
        /// Called when the view wants to set the destination of activation file move to the default.
        /// </summary>
        void SetActivationFileDestinationToDefault();

        /// <summary>
        /// Set the drive letter as the destination for the activation file move operation.
        /// </summary>
        /// <param name="driveLetter">The drive letter to become the new destination root drive.</param>
        void SetActivationFileDestinationToDrive(string driveLetter);

        /// <summary>
        /// Called when the user wants All files and folders in the supplied folder name moved to the active location.
        /// </summary>
        void OnMoveToDefaultFrom(string sourcePath);

        /// <summary>
        /// Called when the user selects the menu item to search the system for incoming license files.  The view will get the results via MoveFileResults method.
        /// </summary>
        void StartIncomingLicenseFileSearch();

        /// <summary>
        /// Polling method for background status updates and file move progress from StartIncomingLicenseFileSearch to this point (queue).
        /// </summary>
        Dictionary<string, string> MoveFileResults { get; }

        /// <summary>
        /// The drive or default folder picked through SetActivationFileDestinationToDefault or
        /// SetActivationFileDestinationToDrive.
        /// </summary>
        string GetActivationFileDestination();

        /// <summary>
        /// Called when the user explicitly clicks on the start page and wants to reset the acts the create sees to empty.
        /// </summary>
        void OnResetActivationRequestList();

        /// <summary>
        /// Called when user chooses activation by file and we need to create an activation request.  This is what happens after we parse a binding out of the data file.
        /// </summary>
        void OnAddActivationInfoRequest();

        /// <summary>
        /// Called when use selects 'Remove' in the UI and we need to remove the supplied objects.
        /// </summary>
        /// <param name="objectsToRemove"></param>
        void OnRemoveActivationInfoRequest(ActRequestList objectsToRemove);

        /// <summary>
        /// Called when the user decides to change the data file name so we need to refresh the list of bindings (in hopes of removing bindings we no longer need)
        /// </summary>
        void OnBindingRefreshRequest();

        /// <summary>
        /// Builds the SID string from the component parts in the SID.
        /// </summary>
        /// <param name="bindingText">The type of node lock we are talking to, and its full SID as a string</param>
        BindingInfo BindingInfoForText(string bindingText);

        // Web service status - public interface

        /// <summary>
        /// Called when the user selects the menu item to test if we are connected to the web service.
        /// </summary>
        bool OnQueryWebService();

        /// <summary>
        /// Get the list of activation requests we are going to send to the server (logically all items that this OnAddActivation/OnRemoveActivation have changed.
        /// </summary>
        ActRequestList OnGetActivationRequestList();

        /// <summary>
        /// Called when the user selects the menu item to query the Licensing Server and create activation files based on the contents of the create page.
        /// </summary>
        List<string> OnGetActivationFileList();

        /// <summary>
        /// Called when the user selects the menu item to query the Licensing Server and create activation files based on the contents of the create page.
        /// </summary>
        bool OnRequestActivationsFromWebService();


        /////
        ///// Support for data file dir/name.
        /////

        /// <summary>
        /// Called when the view has a file browse dialog and wants to change the data file name to the supplied value.
        /// </summary>
        void OnSetDataFileName(string fileName);

        /// <summary>
        /// Called when the view has a file browse dialog and wants to change the data file name to the supplied value.
        /// </summary>
        void OnSetDataFilePath(string filePath);

        /// <summary>
        /// Returns all bindings for the request activation list in the first parameter (must decide it's better to poll or callback).
        /// </summary>
        BindingCollection OnReadDataFile(Boolean errorOnNotFound);

        /// <summary>
        /// The user has some bindings they want to save away as a file (we have ActRequest items now, so do the convert and save that list out).
        /// </summary>
        /// <param name="list"></param>
        void OnWriteDataFile(BindingCollection list);

        /// <summary>
        /// The user has some bindings they want to save away as a file (we have ActRequest items now, so do the convert and save that list out).
        /// </summary>
        /// <param name="list"></param>
        void OnWriteDataFile(RefreshList list);

        /// <summary>
        /// Allow the view to browse for the data file (ask it to put up the file dialog box - using the OnSetDataFileName to load up the file name).
        /// </summary>
        void OnBrowseDataFileDirectory(IWin32Window parentForm);

        /// <summary>
        /// Return data file dir and name (used by file->Save[As] since we are so stateful about the data file dir and filename).
        /// </summary>
        /// <returns></returns>
        string OnGetDataFileSpec();

        /// <summary>
        /// Get the destinations for the selected binding and version - using the list of available destinations from the server and the list of CreateProductVersion from the binding wizard.
        /// </summary>
        /// <returns>Default destination in the list of possible destinations for the selected version</returns>
        BindingDestination GetDefaultDestination(BindingInfo binding, ProductVersionItem selectedVersion, BindingList<BindingDestination> destinationList, IList<BindingDestination> availableDestinations, out bool canChangeDefaultDestination);

        /// <summary>
        /// Get the binding info object and make sure to reflect any customer overrides with the destinations list.
        /// </summary>
        BindingInfo GetBinding(BindingInfo currentBinding, BindingCollection bindings, IEnumerable<ProductVersionItem> productVersionItems, ProductVersionItem selectedVersionItem);

        /// <summary>
        /// Reset the rehost lists to an empty list (called when the view comes into the first page of rehost via Next button context, or by any path in one shot case.)
        /// </summary>
        void OnResetRehost();

        /// <summary>
        /// Open the supplied file and import its contents to the appropriate list member.
        /// </summary>
        /// <param name="parentForm">UI window to invoke from</param>
        /// <param name="fileSpec">Full file name</param>
        /// <returns>MANY values - see OneNavigatePageRehostRequest in OnHandleNavigatePageRequest</returns>
        RehostData OnImportRehostData(IWin32Window parentForm, string fileSpec);
 
        /// <summary>
        /// Called when the user chose an connection type.  They may decide to go offline which causes a lot of switching in
        /// page options.
        /// </summary>
        void OnSetRehostConnectionType(ConnectionType connectionType);
        
        /// <summary>
        /// Called any time the connection type changes for rehost.  Save the value with the controller and then decide what page to launch or stay on.
        /// </summary>
        ConnectionType OnGetRehostConnectionType();

        /// <summary>
        /// Get the FULL rehost list.
        /// </summary>
        RehostList OnGetRehostList();

        /// <summary>
        /// Called any time the connection type changes for rehost.  Save the value with the controller and then decide what page to launch or stay on.
        /// </summary>
        RehostResult OnRehost(IWin32Window parentForm, RehostList rehostList);
        
        /// <summary>
        /// Open the supplied file and import its contents to the appropriate list member.
        /// </summary>
        /// <param name="parentForm">UI window to invoke from</param>
        /// <param name="fileSpec">Full file name</param>
        /// <returns>MANY values - see OneNavigatePageRehostRequest in OnHandleNavigatePageRequest</returns>
        RefreshData OnImportRefreshData(IWin32Window parentForm, string fileSpec);

        /// <summary>
        /// Called when the data has been imported for refresh and we are now to the part where we know what activations are about to be updated.
        /// </summary>
        RefreshList OnGetRefreshList(bool bCheckCanRefresh);

        /// <summary>
        /// Called when it is time to refresh the FlexNet software inventory
        /// </summary>
        /// <param name="refreshList">The activations to refresh</param>
        /// RefreshResult = Result of the refresh operation.
        RefreshResult OnRefresh(RefreshList refreshList);

        /// <summary>
        /// Called when the user selects update and all activations are refreshed.
        /// </summary>
        IEnumerable<IGrouping<Object, RefreshInfo>> OnGetSortedListOfRefreshableItems(RefreshList refreshList);

        /// <summary>
        /// Called when it is time to get the complete set of activations to refresh.
        /// </summary>
        /// <returns>list of items to refresh</returns>
        RefreshList OnGetRefreshResults();

        /// <summary>
        /// Called after we've finished refreshing (activations have been removed and here we apply receipt) items (for the second phase).
        /// </summary>
        /// <param name="parentForm">UI window to invoke from.</param>
        /// <param name="rehostReceipts">Receipt to apply.</param>
        RehostResult OnRehostReceipts(IWin32Window parentForm, IList<RehostReceipt> rehostReceipts);

        /// <summary>
        /// Called when it is time to get the complete set of activations to rehost.
        /// </summary>
        /// <returns>RehostList object that was either 'supplied' by the customer, or sent from the server to us.</returns>
        RehostList OnGetRehostResults();

        /// <summary>
        /// Called when it is time to get the complete set of activations to rehost.
        /// </summary>
        /// <returns>IList<RehostReceipt></returns>
        IEnumerable<RehostReceipt> OnGetRehostReceiptResults();

        /// <summary>
        /// Called to read UPDATES from the opened transport file.
        /// </summary>
        /// <param name="parentForm">UI window to invoke from.</param>
        /// <returns>Have updates resulting in rehost now should have receipts to apply.</returns>
        bool OnImportUpdatesFromTransportFile(IWin32Window parentForm);

        /// <summary>
        /// Called to read REFRESH UPDATES from the opened transport file.
        /// </summary>
        /// <param name="parentForm">UI window to invoke from.</param>
        /// <returns>Have updates resulting in refresh (server will react to items in transport file).</returns>
        bool OnImportRefreshUpdatesFromTransportFile(IWin32Window parentForm);

        /// <summary>
        /// Called to read the opened transport file and return the outcomes of any outstanding updates as a list.
        /// </summary>
        /// <returns>Have updates resulting in rehost now should have receipts to apply.</returns>
        List<UpdateResult> UpdateResults { get; }

        /// <summary>
        /// When opening a transport file with batch ops (update, receipt, bindings, refresh, borrow, return) - notify this object there is a new file spec and parse it so we know what updates we want to prepare for.
        /// </summary>
        /// <returns></returns>
        string OnGetTransportFile();

        /// <summary>
        /// When opening a transport file with batch ops (update, receipt, bindings, refresh, borrow, return) - notify this object there is a new file spec and parse it so we know what updates we want to prepare for.
        /// </summary>
        /// <param name="fileSpec">File name (NULL or Empty string if closing the file, or the fully qualified file name if opening or re-pointing to a new file)</param>
        void OnSetTransportFile(string fileSpec);

        /// <summary>
        /// Called after having collected user data for another rehost activation and we need to update our transport file to reflect the new instance information.
        /// </summary>
        /// <param name="parentForm">UI window to invoke from.</param>
        /// <returns>Data was updated and processed (serialized back to disk)</returns>
        bool OnUpdateRehostDataInTransportFile(IWin32Window parentForm);

        /// <summary>
        /// When user has done some actions (like prepare a refresh or rehost update), check to see if we have that data in the controller (point being can only have one type of update at once and need to 'reset' before doing another).... so give this a type and an answer", what we are expecting to find.
        /// </summary>
        /// <param name="cuType">The type of container update we are supposedly waiting for</param>
        /// <returns>Answer is a bool value.</returns>
        bool OnUpdatesExist(ContainerUpdateType cuType);

        /// <summary>
        /// Check whether the given transport file holds container updates of the given type.
        /// </summary>
        /// <param name="fileSpec">Full file name of the transport file.</param>
        /// <param name="cuType">The type of container update to look for.</param>
        /// <returns>Updates of that type exist in the file.</returns>
        bool DoesTransportFileContainUpdates(string fileSpec, ContainerUpdateType cuType);

        /// <summary>
        /// Can be used to see if Web Service is available.Web Service is availabe if Autorun installer was properly installed. Return result to refresh the UI.
        /// </summary>
        /// <returns>Autorun installer installed properly?</returns>
        bool IsWSAvailable();

        /// <summary>
        /// React to the new autorenew option
        /// </summary>
        /// <param name="autoRenewalEnbled">To enable (true) or disable autorenew.</param>
        void ConfigureAutoRenewal(bool autoRenewalEnbled);

        /// <summary>
        /// React to the new autorenew time out period
        /// </summary>
        /// <param name="periodicCheckRenewalInMinutes">Amount of idle time before checking for autorenewal.</param>
        void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes);

        /// <summary>
        /// Create an empty BorrowByFile transport file.
        /// </summary>
        void OnCreateBorrowContext();

        /// <summary>
        /// Can be used to see if there are bindings available. No ss necessary bindings shared throug retrive activationClient.
        /// </summary>
        bool DoBorrowByFileBindingsExist();

        /// <summary>
        /// Used to see if there are updates in progress in the controller (data importer only, really - should not make worksets for user and expect data to show up).
        /// </summary>
        /// <returns>Container updates exist</returns>
        bool DoBorrowByFileContainerUpdatesExist();

        /// <summary>
        /// Import the TransportFile.cf file, create a receipt and send that back to the server immediately.  This method assumes the disconnected user preferences are set to Get so we
        /// won't check the user's preference - only that we have updates to create a receipt for.
        /// </summary>
        string OnImportBorrowUpdateAndCreateReceipt();

        /// <summary>
        /// Used for borrow - after the transport file is assembled (op bit set and container update is set), call this method to create a workfile.  In typical case, user will not
        /// have to call this method.
        /// </summary>
        /// <returns></returns>
        FeatureInfoCm OnGetBorrowByFileFeature();

        /// <summary>
        /// Called when the user drops off a borrow receipt and we're going to add it to the activation manager.
        /// </summary>
        /// <returns>Fully qualified file name (so view can broadcast to other machine if necessary).</returns>
        string OnImportBorrowReceipt();

        /// <summary>
        /// Can be used to determine if updates are available.
        /// </summary>
        bool DoBorrowByFileUpdatesExist();

        /// <summary>
        /// Can be used to determine if updates are available.
        /// </summary>
        bool DoBorrowByFileReceiptsExist();

        /// <summary>
        /// Create an TransportFile (require a valid bindings first and command line says user wants to borrow).
        /// </summary>
        /// <returns>The full file path and name of where we put the return file.</returns>
        string OnCreateReturnByFileContext(List<FeatureInfoCm> featuresToReturn);

        /// <summary>
        /// Open a context (filled by OnCreateReturnByFileContext) and create an Update file with some appended features.  Be sure to fully close
        /// the open context, since we are about to open the same named file and build out the rest of the operation set.
        /// </summary>
        /// <returns>The full file path and name of where we put the ByFile update file.</returns>
        string OnImportContextAndCreateUpdate();

        /// <summary>
        /// Open a file created by the server and create a receipt for it.
        /// </summary>
        /// <returns>The full file path and name of where we put the ByFile receipt file.</returns>
        string OnImportReturnUpdateAndCreateReceipt();

        /// <summary>
        /// Import a file created by the server (receipt) and integrate its data into local docs.
        /// </summary>
        /// <returns>The full file path and name of where we found the ByFile receipt file.</returns>
        string OnImportReturnReceipt();

        /// <summary>
        /// Can be used to determine if updates are available.
        /// </summary>
        bool DoReturnByFileContextsExist();

        /// <summary>
        /// Can be used to determine if updates are available.
        /// </summary>
        bool DoReturnByFileUpdatesExist();

        /// <summary>
        /// Can be used to determine if updates are available.
        /// </summary>
        bool DoReturnByFileReceiptsExist();

        /// <summary>
        /// Gets the borrowable features
        /// </summary>
        List<FeatureInfoCm> OnGetBorrowableFeatures();
    }
}
