/*
 * Defines what the presenter asks of the model. That covers listing features, borrowing and
 * returning them, reading this computer's bindings, moving activation files, CodeMeter transfers,
 * activation web service requests, and server and preference settings. Feature listing, borrowing,
 * returning and server status start through an Async method and report back only through the
 * events, so a caller subscribes before starting them. Several members that can fail return an
 * error text, with null meaning success, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TorvaZa.SolviTo.FTACommon;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// The model behind the presenter: activations, bindings, servers, transport files and the
    /// activation web service.
    /// </summary>
    public interface IToolModel
    {
        #region Events

        /// <summary>
        /// Each accepted listing raises Begin, then a ProgressChanged batch per step, then
        /// RefreshFeatureListCompleted together with RefreshBorrowListCompleted.
        /// </summary>
        event ProgressChangedEventHandler RefreshFeatureListBegin;
        event EventHandler<FeatureEventArgs> RefreshFeatureListProgressChanged;
        event EventHandler<RefreshFeatureListCompletedEventArgs> RefreshFeatureListCompleted;
        event ProgressChangedEventHandler RefreshBorrowListCompleted;
        event EventHandler SearchPathChanged;
        event EventHandler UpdateServerStatusCompleted;
        /// <summary>
        /// Raised after a CodeMeter container change, once the binding cache has been cleared.
        /// </summary>
        event EventHandler DongleChanged;
        event EventHandler<BorrowEventArgs> BorrowStarted;
        event EventHandler<BorrowEventArgs> BorrowCompleted;
        event EventHandler<BorrowEventArgs> BorrowListCompleted;
        event EventHandler<ReturnEventArgs> ReturnStarted;
        event EventHandler<ReturnEventArgs> ReturnCompleted;
        event EventHandler<ReturnEventArgs> ReturnListCompleted;

        #endregion

        #region Folders and versions

        string LocalActivationFolder { get; }
        string HelpDirectory { get; }
        string LogFile { get; }
        string FTACoreVersion { get; }
        string FTABoostVersion { get; }
        string FLEXnetVersion { get; }
        string CMVersion { get; }

        #endregion

        #region Features, borrow and return

        /// <summary>
        /// False means a listing is already running and nothing new was started.
        /// </summary>
        bool RefreshFeatureListAsync();
        void BorrowListAsync(List<FeatureInfo> features, BorrowParameters borrowParameters);
        /// <summary>
        /// Only sets a flag: features not yet begun are reported completed as canceled, while the
        /// one in progress finishes.
        /// </summary>
        void BorrowListAsyncCancel();
        void ReturnListAsync(List<FeatureInfo> features);
        void ReturnListAsyncCancel();
        List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature);
        List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature);
        DateTime? GetBorrowStart(FeatureInfo feature);

        #endregion

        #region Bindings

        BindingCollection GetBindings();
        BindingCollection GetCMBindings();
        void ResetBindingCache();

        #endregion

        #region Activation files and CodeMeter transfers

        /// <summary>
        /// Keys are full file paths in the given folder; each value says whether the file is moved,
        /// copied or imported as a CodeMeter update.
        /// </summary>
        Dictionary<string, MoveStrategy> GetLicenseFilesForThisComputer(string path);
        bool DoAllFilesExistInActivationFolder(IEnumerable<string> files);
        string MoveActivationFile(string fileName, string sourceFolder, string destinationFolder);
        string CopyActivationFile(string fileName, string sourceFolder, string destinationFolder);
        void ImportCodeMeterUpdateFile(string folder, string fileName);
        /// <summary>
        /// Null on success, otherwise the error text.
        /// </summary>
        string WriteActivationFile(string fileName, byte[] data);
        string ImportCmLicenseUpdate(byte[] data);
        string ImportCmLicenseTransferUpdate(byte[] data);
        byte[] GetBorrowUpdate(FeatureInfoCm feature, BorrowParameters borrowParameters, byte[] borrowRequest);
        byte[] CreateBorrowReceipt(BindingCmBase container);
        string ImportBorrowReceipt(FeatureInfoCm feature, byte[] receipt);
        byte[] CreateReturnContext(FeatureInfoCm feature);
        byte[] GetReturnUpdate(FeatureInfoCm feature, byte[] returnContext);
        byte[] CreateReturnReceipt(FeatureInfoCm feature);
        IEnumerable<string> GetFnpActivationFilesAtPath(string path);

        #endregion

        #region Activation web service, rehost and refresh

        void QueryActivationWS(ActRequestList requests);
        /// <summary>
        /// A null activationFileList is replaced with a new list; the result holds the error texts,
        /// or is null when every request succeeded.
        /// </summary>
        List<string> RetrieveFromActivationWS(ActRequestList requests, BindingCollection importedBindings, ref List<string> activationFileList);
        /// <summary>
        /// With checkCanRefresh true, each entry's RehostInfo.Error receives the service's answer.
        /// </summary>
        RefreshList GetRefreshList(bool checkCanRefresh);
        RefreshList GetImportedRefreshList(TransportFile transport);
        void CanRefreshViaActivationWS(RefreshList list);
        string RefreshViaActivationWS(RefreshList list);
        /// <summary>
        /// Each group shares serial number, host ID and product version; with includeHidden false
        /// only entries shown as refreshable are kept.
        /// </summary>
        IEnumerable<IGrouping<object, RefreshInfo>> GetSortedListOfRefreshableItems(RefreshList list, bool includeHidden);
        RefreshList GetCMActivationsForThisSN(string serialNumber);
        RehostList GetRehostList();
        void AdjustUsedQuantiesForFNP(RehostList list);
        string RehostViaActivationWS(RehostList list);
        string RehostReceiptViaActivationWS(IList<RehostReceipt> receipts);
        List<string> RehostPath();
        /// <summary>
        /// True only when the model was given a non-blank activation service address.
        /// </summary>
        bool IsWSAvailable();

        #endregion

        #region Servers and settings

        PathList GetSearchPathCopy();
        void WriteSearchPath(PathList searchPath);
        void UpdateServerStatusAsync(string serverName);
        ServerStatus GetFNPServerStatus();
        ServerStatus GetCMServerStatus();
        void ServerStartAsync();
        void ServerRefreshAsync(bool runAsServer, bool restartCMServer);
        void ServerRestartCodeMeterAsync(bool? serveOnLan);
        /// <summary>
        /// This and the auto-renewal settings below are written to the preferences file at once.
        /// </summary>
        void SetFavorCM(bool favorCM);
        void ConfigureAutoRenewal(bool enabled);
        void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes);
        void DeleteAutoRenewalNotifications();

        #endregion
    }
}
