/*
 * Names every page the UI can move to. The view's NavigateToPage and the handler's
 * OnNavigationRequest each take one value, while OnHelpRequest and OnLearnMoreRequest take a list
 * of them, ordered from most to least important context.
 */
namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// Identifies the pages of the UI that can be navigated to.
    /// </summary>
    public enum PageID
    {
        /// <summary>
        /// No member has an explicit value, so each is numbered by its position from zero:
        /// OuterTabContainer is 0 and Home is 2. Inserting a member shifts the number of every
        /// member after it.
        /// </summary>
        OuterTabContainer,
        HomeContainer,
        Home,
        ManageActivations,
        GetNewActivations,
        GetNewActivationStep1,
        GetNewActivationStep2,
        GetNewActivationStep3,
        GetNewActivationStep4,
        GetNewActivationChooseDestination,
        GetNewActivationChooseInternetNearPhase,
        GetNewActivationGetDownloadedFilesLocation,
        GetNewActivationCopyFilesConfirmation,
        GetNewActivationStepGatherInfo,
        GetNewActivationStepTechSupport,
        GetNewActivationStepManualCreate,
        GetNewActivationStepGetDataFile,
        GetNewActivationStepGetBindings,
        GetNewActivationStepCreateDataFile,
        /// <summary>
        /// Members are grouped by flow through their name prefix, such as the Rehost pages here and
        /// the Borrow, Return, ByFile and Refresh pages below.
        /// </summary>
        Rehost,
        RehostDisconnectedStart,
        RehostSelectActivationsWithInternet,
        RehostSelectActivationsNearInternet,
        RehostSelectActivationsNoInternet,
        RehostGetTransportFileName,
        RehostEndNoInternet,
        RehostEndOtherInternet,
        RehostEndInternetFail,
        RehostEndInternetSuccess,
        RehostEndOtherInternetPhase2,
        FindAvailableActivations,
        BorrowActivations,
        BorrowSelect,
        BorrowSetTerm,
        BorrowResults,
        ReturnActivations,
        ReturnSelect,
        ReturnResults,
        Advanced,
        ManageServer,
        ConfigCMServer,
        ConfigAutoRenewal,
        FileAccess,
        ShowBindings,
        ManualRehost,
        BorrowByFileSetup,
        BorrowByFile,
        BorrowByFileSelect,
        BorrowByFileSetTerm,
        BorrowByFileImportUpdateCreateReceipt,
        BorrowByFileImportReceipt,
        BorrowByFileGetDataFile,
        BorrowByFileCreateDataFile,
        ReturnByFileSetup,
        ReturnByFile,
        ReturnByFileSelect,
        ReturnByFileImportContextCreateUpdate,
        ReturnByFileImportUpdateCreateReceipt,
        ReturnByFileImportReceipt,
        ReturnByFileGetDataFile,
        ReturnByFileCreateDataFile,
        Refresh,
        RefreshSelections,
        RefreshEndFail,
        RefreshEndSuccess,
        RefreshDisconnected,
        RefreshGetDataFile,
        RefreshCreateDataFile,
        RefreshGetTransportFileName,
        LegalNotices,
        /// <summary>
        /// This Refresh page sits last, after LegalNotices and apart from the other Refresh
        /// members, so its number is the highest in the enum.
        /// </summary>
        RefreshEndSuccessDisconnected
    };
}
