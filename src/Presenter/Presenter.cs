#region Namespaces

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTAManager.View;
using TorvaZa.SolviTo.FTACore;
using Control = System.Windows.Forms.Control;
using IWin32Window = System.Windows.Forms.IWin32Window;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;
using Form = System.Windows.Forms.Form;


#endregion



namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    ///   MVP presenter that interacts with both model and view
    ///   This presenter handles messages from the GUI
    /// </summary>
    class Presenter : IUserActionHandler
    {
        #region Fields

        #region Borrow Page Fields

        private List<FeatureInfo> featuresToBorrow = null;

        /// <summary>
        /// Features successfully borrowed.  Treat as read-only.
        /// </summary>
        private List<FeatureInfo> successfulBorrows = null;

        /// <summary>
        /// Lock used to restrict access to borrowCount
        /// </summary>
        readonly private object borrowCountLock = new object();

        /// <summary>
        /// Number of hours selected by the user to borrow (not qualified software)
        /// </summary>
        private int borrowHours = 0;

        /// <summary>
        /// Dictionary of features being borrowed.  Adding and removing of features is expected to occur
        /// rather infrequently.  Handles lookup by key really well.
        /// </summary>
        private Dictionary<string, FeatureInfo> featuresBeingBorrowed = new Dictionary<string, FeatureInfo>();

        /// <summary>
        /// Number of borrows that are in progress or already done
        /// </summary>
        private int startedBorrows = 0;

        /// <summary>
        /// Number of borrows that are done
        /// </summary>
        private int completedBorrows = 0;

        /// <summary>
        /// Number of pending borrows at the start of borrow (does not include the count after a cancel).
        /// </summary>
        private int pendingBorrowInitialCount = 0;

        /// <summary>
        /// Set when model has borrowed every FeatureInfo in resquest.  Success implies 
        /// borrowListException is null, failure implies it is not null.
        /// </summary>
        private ManualResetEvent borrowListCompleted = new ManualResetEvent(false);

        /// <summary>
        /// Exception thrown by the model in BorrowList() in it's function.  Valid when borrowListCompleted is set.
        /// </summary>
        private Exception borrowListException = null;

        /// <summary>
        /// Lock used to restrict access to borrowListException
        /// </summary>
        readonly private object borrowListExceptionLock = new object();
        
        #endregion 
        

        #region Get Activation Page Fields

        /// <summary>
        /// List of requests to be created with software vendor.
        /// </summary>
        private ActRequestList activationItems = new ActRequestList();

        /// <summary>
        /// Activation file destination selected by user on the get activation page.
        /// Either "Default" or a path starting with a drive letter.
        /// </summary>
        private String activationFileDestination = PathElementLocal.Default;

        /// <summary>
        /// Flag indicating whether query was successful.
        /// If any exception was thrown, set to false.
        /// </summary>
        private bool querySuccess = false;

        /// <summary>
        /// Flag indicating whether get activation was successful.
        /// </summary>
        private bool getActivationSuccess = false;

        /// <summary>
        /// The activations successfully created on web service
        /// </summary>
        private List<string> activationFileList;

        #endregion

        #region file move fields

        /// <summary>
        /// Dictionary holding the files moved by the last file move.
        /// Key is the activation file name, value is an error message.  Read-only to clients of presenter.
        /// </summary>
        private Dictionary<string, string> moveFileResults = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary holding the files moved by the last file move.
        /// Key is the activation file name, value is an error message.  Read-only to clients of presenter.
        /// </summary>
        public Dictionary<string, string> MoveFileResults
        {
            get { return moveFileResults; }
        }


        #endregion

        #region find available page fields

        /// <summary>
        /// List presenter struct responsible for populating feature list (activations)
        /// on borrow activations page
        /// </summary>
        private ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> featureListOnBorrowPage;

        /// <summary>
        /// List presenter struct responsible for populating feature list (previously borrowed activations)
        /// on return acitivities page
        /// </summary>
        private ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> featureListOnReturnPage;

        /// <summary>
        /// List presenter struct responsible for populating feature list (all activations available)
        /// on find available activations page
        /// </summary>
        private ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> featureListOnFindAvailablePage;

        /// <summary>
        /// Features that are borrowed.  Used to display this info on the Currently Borrowed tab.
        /// </summary>
        private List<FeatureInfo> borrowedFeatures = null;

        #endregion 

        #region Cached Bindings

        /// <summary>
        /// BindingCollection as read/refreshed from local computer
        /// </summary>
        private BindingCollection localBindingCache = new BindingCollection();

        /// <summary>
        /// BindingCollection as read from TransportFile
        /// </summary>
        private BindingCollection importedBindingCache = new BindingCollection();

        #endregion 

        #region Data File Fields

        private String dataFileName = Strings.DefaultTransportFileName;
        private String dataFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        public Thread dongleChangeThread = new Thread(InvokeOnDongleChanged);
        private static AutoResetEvent waitHandle = new AutoResetEvent(false);
        private static AutoResetEvent waitHandleQueueNotEmpty = new AutoResetEvent(false);

        private class InvokeOnDongleChangedData
        {
            public Action<object, EventArgs> methodToInvoke { get; private set; }
            public Control control { get; private set; }
            public Object sender { get; private set; }
            public EventArgs e { get; private set; }

            public InvokeOnDongleChangedData(Action<object, EventArgs> methodToInvoke, Control control, Object sender, EventArgs e)
            {
                this.methodToInvoke = methodToInvoke;
                this.control = control;
                this.sender = sender;
                this.e = e;
            }
        }

        private static ConcurrentQueue<InvokeOnDongleChangedData> dongleNotifications = new ConcurrentQueue<InvokeOnDongleChangedData>();
            

        #endregion


        #region Refresh Page Fields

        /// <summary>
        /// List for the refresh finished event to use later when presenting successful refreshes.
        /// </summary>
        private RefreshList refreshResultList;

        /// <summary>
        /// String to record any error message from the background task.
        /// </summary>
        private String errorMessageFromBackgroundRefresh;


        #endregion


        #region Rehost Page Fields

        private ConnectionType rehostConnectionType = ConnectionType.Unknown;
        private RehostList rehostResultList = null;
        private IList<RehostReceipt> rehostReceiptResults = null;
        private String fileSpec = null;
        private String errorMessageFromBackgroundRehost;
        private string errorMessageFromBackgroundRehostReceipt;
        #endregion

        

        #region Return Page Fields

        /// <summary>
        /// Features we requested to return.  Treat as read-only.
        /// </summary>
        private List<FeatureInfo> successfulReturns = null;

        /// <summary>
        /// Lock used to restrict access to returnCount
        /// </summary>
        readonly private object returnCountLock = new object();

        /// <summary>
        /// Features selected to be returned.  Not read-only, treat list structure as read-only but not
        /// contents of the list (FeatureInfo objects).
        /// </summary>
        private List<FeatureInfo> featuresBeingReturned = new List<FeatureInfo>();

        /// <summary>
        /// Number of returns that are to be done or done.
        /// </summary>
        private int startedReturns = 0;

        /// <summary>
        /// Number of returns are done.
        /// </summary>
        private int completedReturns = 0;

        /// <summary>
        /// Number of pending returns at the start of return (does not include the count after a cancel).
        /// </summary>
        private int pendingReturnInitialCount = 0;

        /// <summary>
        /// Set when model has returned every FeatureInfo in resquest.  Success implies 
        /// returnListException is null, failure implies it is not null.
        /// </summary>
        private ManualResetEvent returnListCompleted = new ManualResetEvent(false);

        /// <summary>
        /// Exception thrown by the model in ReturnList() in it's function.  Valid when returnListCompleted is set.
        /// </summary>
        private Exception returnListException = null;

        /// <summary>
        /// Lock used to restrict access to returnListException
        /// </summary>
        readonly private object returnListExceptionLock = new object();

        #endregion

        #region Rehost Fields

        /// <summary>
        /// Value for the path element keepers to be recorded by the file copy background task.
        /// </summary>
        private Set<String> serverPathElementsToKeep;

        #endregion

        #region Manage Server Fields

        /// <summary>
        /// Holder for the list of lists of duplicated search paths.
        /// </summary>
        private List<List<int>> duplicatesFound = new List<List<int>>();

        #endregion
        #endregion

        #region Fields Initialized In Constructor

        /// <summary>
        /// View used by presenter
        /// </summary>
        private IView view;

        /// <summary>
        /// Model used by presenter
        /// </summary>
        private IToolModel model;

        #endregion

        #region Constants
        private const String Notepad = "Notepad.exe";     
        #endregion

        #region Methods

        #region Borrow Page

        public List<FeatureInfo> OnGetSuccessfulBorrows()
        {
            return successfulBorrows;
        }

        /// <summary>
        /// Update the list of features to borrow.  If a list of features contains multiple versions of the
        /// same feature, this method keeps the highest version that has an available count.  CodeMeter
        /// features are always kept and added at the end of the list.
        /// </summary>
        /// <param name="list"></param>
        public void OnSetBorrows(IWin32Window parentForm, List<FeatureInfo> list)
        {
            if (null == list)
            {
                return;
            }

            // Features are keyed by lower-cased name, so names that differ only in case count as
            // the same feature.
            Dictionary<string, FeatureInfo> features = new Dictionary<string, FeatureInfo>();
            List<FeatureInfo> cmFeatures = new List<FeatureInfo>();

            foreach (FeatureInfo feature in list)
            {
                FeatureInfoCm cmFeature = feature as FeatureInfoCm;
                if (cmFeature != null)
                {
                    cmFeatures.Add(cmFeature);
                    continue;
                }

                String featureNameLower = feature.FeatureName.ToLower();
                if (features.ContainsKey(featureNameLower))
                {
                    var currentFeature = features[featureNameLower];

                    // A later entry replaces the kept one only if it has an available count and a
                    // strictly higher version. The first entry seen for a name is kept even when
                    // its available count is zero.
                    if (feature.AvailableCount > 0 && feature.VersionAsDouble > currentFeature.VersionAsDouble)
                        features[featureNameLower] = feature;
                }
                else
                {
                    features[featureNameLower] = feature;
                }
            }

            featuresToBorrow = new List<FeatureInfo>(features.Values);
            // CodeMeter features skip the de-duplication entirely and always go after the others,
            // in their original order.
            featuresToBorrow.AddRange(cmFeatures);
        }

        /// <summary>
        /// Returns the maximum number of hours than can be borrowed.  If no activations are set to be borrowed,
        /// 0 is returned.
        /// </summary>
        /// <returns>Max borrow hours or 0 if none are set</returns>
        public int OnGetMaxBorrowHours()
        {
            // With no features selected, 0 is returned rather than int.MaxValue.
            if ((null == featuresToBorrow) || (1 > featuresToBorrow.Count))
            {
                return 0;
            }

            // int.MaxValue = 2147483647 or 89+ years
            int maxBorrowHours = int.MaxValue;

            foreach (var feature in featuresToBorrow)
            {
                // MaxBorrowHours is assumed to be >= 1.
                maxBorrowHours = Math.Min(maxBorrowHours, (int)feature.MaxBorrowHours);

                if (feature.ExpiryDate != null)
                {
                    maxBorrowHours = Math.Min(maxBorrowHours, GetHoursToExpiry(feature.ExpiryDate));
                }
            }

            return maxBorrowHours;
        }

        public int GetHoursToExpiry(DateTime? date)
        {
            if (date != null)
            {
                // A feature is treated as valid to the last tick of its expiry day. For example,
                // expiry on day D at 00:00 gives an end of D 23:59:59.9999999, so at D 12:00 about
                // 11 hours remain.
                DateTime endOfThisDay = ((DateTime)date).AddDays(1).AddTicks(-1);
                if (DateTime.Now > endOfThisDay)
                    return 0;

                // The cast truncates, so with less than one hour left this returns 0.
                return (int)(endOfThisDay - DateTime.Now).TotalHours;
            }

            return 0;
        }

        /// <summary>
        /// Gets the number of hours to borrow features for.
        /// </summary>
        public int OnGetBorrowHours()
        {
            return borrowHours;
        }

        /// <summary>
        /// Sets the number of hours to borrow features for.
        /// </summary>
        /// <param name="value"></param>
        public void OnSetBorrowHours(int value)
        {
            borrowHours = value;
        }

        /// <summary>
        /// View has requested features on Borrow Activations page to be borrowed.  Borrow them.
        /// </summary>
        public void OnFeatureBorrowRequested()
        {
            var borrowableFeaturesToBorrow = featuresToBorrow.FindAll(f => f.IsBorrowable);

            if (borrowableFeaturesToBorrow.Count > 0)
            {
                BorrowParameters borrowParameters = new BorrowParameters(new TimeSpan(borrowHours, 0, 0));
                DoBorrows(borrowableFeaturesToBorrow, borrowParameters);

                // Update currently borrowed feature list
                OnFeatureRefreshRequested();
            }
       }

        #region Borrow by File

        public string OnWriteBorrowUpdate()
        {
            var borrowableFeaturesToBorrow = featuresToBorrow.FindAll(f => f.IsBorrowable);

            // Only handle borrowing of one feature.
            if (borrowableFeaturesToBorrow.Count <= 0 || borrowableFeaturesToBorrow.Count > 1)
                return Strings.BorrowByFileInvalidFeatureCount;

            BorrowParameters borrowParameters = new BorrowParameters(new TimeSpan(borrowHours, 0, 0));

            // BorrowByFile is only doable if the selected destination is a codemeter destination
            FeatureInfoCm featureToBorrow = borrowableFeaturesToBorrow[0] as FeatureInfoCm;
            if (featureToBorrow == null)
                return Strings.BorrowByFileInvalidFeature;

            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            transporter.Read();

            BindingCmBase dest = featureToBorrow.SelectedDestination.AsCodeMeter as BindingCmBase;
            if (dest == null)
                return Strings.BorrowByFileInvalidFeature;

            byte[] borrowRequestData = null;
            // The borrow request is taken from the first binding in the transport file that
            // matches the chosen destination and has a license transfer request. Its Base64 text
            // is decoded here.
            foreach (var bind in transporter.Bindings.CmByBindingEnumerator)
            {
                if (!bind.IsDuplicateOf(dest))
                    continue;

                BindingCmBase sourceBinding = bind.AsCodeMeter as BindingCmBase;
                if (sourceBinding == null)
                    continue;
                String borrowRequestString = sourceBinding.LicenseTransferRequest;
                if (borrowRequestString == null)
                    continue;

                borrowRequestData = Convert.FromBase64String(borrowRequestString);
                break;
            }

            if (borrowRequestData == null)
                return Strings.BorrowByFileInvalidDestination;

            byte[] borrowResponseData = model.GetBorrowUpdate(featureToBorrow, borrowParameters, borrowRequestData);
            if (borrowResponseData == null)
                return Strings.BorrowByFileInvalidUpdate;

            BindingCmBase destContainer = featureToBorrow.SelectedDestination.AsCodeMeter as BindingCmBase;
            if (destContainer == null)
                return Strings.BorrowByFileInvalidDestination;
            
            ContainerUpdate destUpdate = new ContainerUpdate(destContainer.HostID, destContainer.BindingTypeString, destContainer.Name, destContainer.UnformattedDescription, ContainerUpdateType.LICENSE_TRANSFER);
            destUpdate.BorrowData = borrowResponseData;
            destUpdate.BorrowSourceComputerName = Dns.GetHostName().ToUpperInvariant();
            destUpdate.AddDetail(featureToBorrow.SerialNumber, featureToBorrow.ProductName, featureToBorrow.Version, featureToBorrow.ProductVersion, 0, null, 0, 1, null);
            // Two updates are written. One is filed under the destination computer and carries the
            // borrow response. The other, below, is filed under the source computer and names the
            // destination, so each side can later find its own half.
            transporter.Add(destContainer.ComputerName, destUpdate);

            BindingCmBase sourceContainer = featureToBorrow.Source.AsCodeMeter as BindingCmBase;
            if (sourceContainer == null)
                return Strings.BorrowByFileInvalidSource;
            
            ContainerUpdate sourceUpdate = new ContainerUpdate(sourceContainer.HostID, sourceContainer.BindingTypeString, sourceContainer.Name, sourceContainer.UnformattedDescription, ContainerUpdateType.LICENSE_TRANSFER);
            sourceUpdate.SetBorrowDestinationComputerName(dest.ComputerName);
            sourceUpdate.AddDetail(featureToBorrow.SerialNumber, featureToBorrow.ProductName, featureToBorrow.Version, featureToBorrow.ProductVersion, 0, null, 0, 1, null);
            transporter.Add(sourceContainer.ComputerName, sourceUpdate);

            // The bindings are removed from the file once the borrow is packaged, and the
            // in-memory imported cache is reset to match.
            transporter.Bindings.Clear();
            importedBindingCache = new BindingCollection();

            try
            {
                transporter.Write();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return null;
        }

        public string OnImportBorrowUpdateAndCreateReceipt()
        {
            string errorMessage = "";

            // Load it
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            transporter.Read();

            ContainerUpdate containerUpdate = GetDestinationContainer(transporter);

            // "containerUpdate != null" asserts that this container has just been borrowed
            if (containerUpdate == null || containerUpdate.BorrowData == null)
                return Strings.BorrowByFileInvalidDestination;

            BindingCmBase destContainer = containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant()) as BindingCmBase;

            errorMessage = model.ImportCmLicenseTransferUpdate(containerUpdate.BorrowData);

            if (String.IsNullOrEmpty(errorMessage))
            {
                // Call API on model to create the receipt which will have the data to return found.
                byte[] receiptData = model.CreateBorrowReceipt(destContainer);
                if (receiptData == null)
                    return Strings.BorrowByFileReceiptCreationFailed;

                // Attach it to the containerUpdate.
                containerUpdate.BorrowReceipt = receiptData;
                // The borrow data is cleared once the receipt exists, so the destination update is
                // not imported a second time.
                containerUpdate.ClearBorrowData();

                try
                {
                    transporter.Write();
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }

            return errorMessage;
        }

        public FeatureInfoCm OnGetBorrowByFileFeature()
        {
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            FeatureInfoCm foundFeature = new FeatureInfoCm();

            try
            {
                transporter.Read();

                ContainerUpdate source = GetSourceContainer(transporter);

                ContainerUpdate dest = null;
                if (source != null)
                    dest = GetDestinationContainerByComputerName(transporter, source.BorrowDestinationComputerName);

                ContainerUpdateDetail cud = null;
                if (source != null && source.Details.Any())
                    cud = source.Details.ElementAt(0);
                else if (dest != null && dest.Details.Any())
                    cud = dest.Details.ElementAt(0);

                if (cud != null)
                {
                    foundFeature.SerialNumber = cud.SerialNumber;
                    foundFeature.ProductVersion = cud.ProductVersion;
                    foundFeature.Version = cud.Version;
                    foundFeature.ProductName = cud.ProductName;
                }

                string sourceBinding = "";
                string destinationBinding = "";

                if (dest != null)
                    sourceBinding = dest.BorrowSourceComputerName;

                if (source != null)
                {
                    foundFeature.Source = source.GetBinding(sourceBinding);

                    destinationBinding = source.BorrowDestinationComputerName;
                }

                if (dest != null)
                    foundFeature.SelectedDestination = dest.GetBinding(destinationBinding);
            }
            catch (TransportFileException ex)
            {
                Tracer.TraceVerbose("TransportFileException thrown: {0}", ex.Message);
                foundFeature = null;
            }
            catch (Exception ex)
            {
                Tracer.TraceVerbose("Exception thrown: {0}", ex.Message);
                foundFeature = null;
            }


            return foundFeature;
        }           

        public string OnImportBorrowReceipt()
        {
            string errorMessage = "";

            // Load it
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            try
            {
                transporter.Read();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            ContainerUpdate source = GetSourceContainer(transporter);   // returns null if not found
            if (source == null)
                return Strings.BorrowByFileInvalidReceiptData;

            string sourceBindingKey = Dns.GetHostName().ToUpperInvariant();
            string destinationBindingKey = source.BorrowDestinationComputerName;

            ContainerUpdate dest = GetDestinationContainerByComputerName(transporter, destinationBindingKey);
            try
            {
                if (dest == null || dest.BorrowReceipt == null)
                    return Strings.BorrowByFileInvalidReceiptData;

                var cud = source.Details.FirstOrDefault();
                var foundFeatureInfo = FindFeature(source.GetBinding(sourceBindingKey), cud, true);
                if (foundFeatureInfo == null)
                    return Strings.BorrowByFileInvalidFeatureData;

                errorMessage = model.ImportBorrowReceipt(foundFeatureInfo, dest.BorrowReceipt);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }

            if (String.IsNullOrEmpty(errorMessage))
            {
                // No problems so far, so remove the stuff
                if (source != null)
                    transporter.RemoveUpdate(source.BindingId);

                if (dest != null)
                    transporter.RemoveUpdate(dest.BindingId);

                if (destinationBindingKey != null)
                    transporter.RemoveComputer(destinationBindingKey);

                try
                {
                    transporter.Write();
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }

            return errorMessage;
        }

        public bool DoBorrowByFileBindingsExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            return (null != transporter) && (null != transporter.Bindings) && transporter.Bindings.CmByBindingEnumerator.Any();
        }

        public bool DoBorrowByFileContainerUpdatesExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            return (null != transporter) && (null != transporter.ContainerUpdates) && (transporter.ContainerUpdates.Any());
        }

        public bool DoBorrowByFileUpdatesExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            bool updatesExist = false;

            var containerUpdate = GetDestinationContainer(transporter);
            if (containerUpdate != null)
                updatesExist = containerUpdate.BorrowData != null;

            return updatesExist;
        }

        public bool DoBorrowByFileReceiptsExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            bool receiptsExist = false;

            ContainerUpdate source = GetSourceContainer(transporter);
            if (source != null)
            {
                var destinationContainerUpdates = transporter.GetContainerUpdates(source.BorrowDestinationComputerName);
                if (destinationContainerUpdates != null && destinationContainerUpdates.Any())
                {
                    try
                    {
                        receiptsExist = destinationContainerUpdates[0].BorrowReceipt != null;
                    }
                    catch (Exception)
                    {
                        receiptsExist = false;
                    }
                }
            }

            return receiptsExist;
        }

        private ContainerUpdate GetSourceContainer(TransportFile transporter)
        {
            // If one of the two selections contains a borrow destination, return the one that does.
            ContainerUpdate source = null;

            if (transporter != null)
            {
                var containerUpdates = transporter.ContainerUpdates;

                // When no container updates are reachable by this lookup, the search falls back to
                // the return-context container.
                if (containerUpdates.Count == 0)
                    source = GetContainerWithDestinationContext(transporter);

                if (1 == containerUpdates.Count)
                {
                    if (null != containerUpdates[0].BorrowDestinationComputerName)
                    {
                        source = containerUpdates[0];
                    }
                    else if (null != containerUpdates[0].BorrowSourceComputerName)
                    {
                        // The single update came from a borrow source, so the lookup is repeated
                        // under that source computer to find the update that names a destination.
                        containerUpdates = transporter.GetContainerUpdates(containerUpdates[0].BorrowSourceComputerName);
                        if ((1 == containerUpdates.Count) && (null != containerUpdates[0].BorrowDestinationComputerName))
                        {
                            source = containerUpdates[0];
                        }
                    }
                }
                else if (2 == containerUpdates.Count)
                {
                    if (null != containerUpdates[0].BorrowDestinationComputerName)
                    {
                        source = containerUpdates[0];
                    }
                    else if (null != containerUpdates[1].BorrowDestinationComputerName)
                    {
                        source = containerUpdates[1];
                    }
                }
            }

            return source;
        }

        private ContainerUpdate GetDestinationContainerByComputerName(TransportFile transporter, String destinationComputerName)
        {
            if (transporter != null)
            {
                var containerUpdates = transporter.GetContainerUpdates(destinationComputerName);
                return GetDestinationContainer(containerUpdates);
            }

            return null;
        }

        /// <summary>
        /// Figure out which container is supposed to have the updates.
        /// This method gets called from just after an import to another container
        /// or just before the borrow data gets processed.
        /// </summary>
        /// <param name="transporter"></param>
        /// <returns></returns>
        private ContainerUpdate GetDestinationContainer(TransportFile transporter)
        {
            if (transporter != null)
            {
                return GetDestinationContainer(transporter.ContainerUpdates);
            }

            return null;
        }

        private ContainerUpdate GetDestinationContainer(List<ContainerUpdate> containerUpdates)
        {
            // With two updates, the one that does not name a borrow destination is the
            // destination's update. With one update that names a destination, there is no
            // destination update yet, so null is returned.
            if (2 == containerUpdates.Count)
            {
                if (containerUpdates[0].BorrowDestinationComputerName != null)
                {
                    return containerUpdates[1];
                }
                else
                {
                    return containerUpdates[0];
                }
            }
            else if (1 == containerUpdates.Count)
            {
                if (containerUpdates[0].BorrowDestinationComputerName != null)
                {
                    return null;
                }
                else
                {
                    return containerUpdates[0];
                }
            }

            return null;
        }


        #endregion

        private void BorrowBackgroundTask(List<FeatureInfo> features, BorrowParameters borrowParameters)
        {
            borrowListException = null;
            // The event is reset before the model is started so that a Set left over from a
            // previous borrow cannot end this wait at once.
            borrowListCompleted.Reset();     // ManualResetEvent should have been in Reset state (not set) before we started.

            // Create a quick lookup based on key from FeatureInfo in request (BorrowKey).
            featuresBeingBorrowed.Clear();
            foreach (var feature in features)
            {
                // KeyForBorrow must be unique across the list, because Dictionary.Add throws on a
                // duplicate key.
                featuresBeingBorrowed.Add(feature.KeyForBorrow, feature);
            }
            successfulBorrows = new List<FeatureInfo>();

            view.ProgressFormWaitForLoad();

            try
            {
                bool cancelPending = false;

                // Initialize details for the borrow update progress
                startedBorrows = 0;
                completedBorrows = 0;
                pendingBorrowInitialCount = features.Count;

                // Kick the model to go do the borrowing.
                model.BorrowListAsync(features, borrowParameters);

                // Wait for events to inform us it's finished.  Continue to inform the UI controls
                // on our process status (or allow them to request a cancel).
                //
                // This implementation will handle both the cancel or the list being completed.
                // Cancel is slightly more complicated - first forward the cancel request
                // to the model, and update local state on the which tasks must be completed.
                // We still wait for a list completed event, but a timeout can allow the
                // UI to continue and inform the user the cancel requests (and all outstanding
                // tasks) have been abandoned.
                while (!borrowListCompleted.WaitOne(200))
                {
                    // Pass exception to UI and exit if we get an exception from the model
                    lock (borrowListExceptionLock)
                    {
                        if (borrowListException != null)
                            break;
                    }

                    // Done if borrowCount >= feature count
                    lock (borrowCountLock)
                    {
                        if (completedBorrows >= features.Count)
                            break;
                    }

                    // Cancel report status, forward cancel request on the first cancel and only the first.
                    if (view.ProgressFormUserCanceled && !cancelPending)
                    {
                        model.BorrowListAsyncCancel();
                        cancelPending = true;
                    }
                } // while (! borrowListCompleted.WaitOne(200))

                view.ProgressFormReportProgress(Strings.ProgressOperationCompleting, 100);
                
                // After the loop, this waits up to 60 seconds for the list-completed event so a
                // pending cancel can finish. If the event never comes, the method goes on and any
                // outstanding borrows are abandoned.
                borrowListCompleted.WaitOne(60000);

                lock (borrowListExceptionLock)
                {
                    // The model's exception is rethrown here only so the catch below reports it
                    // through the progress form.
                    if (borrowListException != null)
                        throw borrowListException;
                }
            }
            catch (Exception ex)
            {
                view.ProgressFormAddResult(ex.Message);
                Tracer.TraceVerbose(ex.Message);
            }
            finally
            {
                view.ProgressFormClose();
                featuresBeingBorrowed.Clear();   // Clean up...
            }
        }

        /// <summary>
        /// Calculate a percent through the feature borrows completed and report it.
        /// </summary>
        /// <param name="format">Format, including a {0} term, of a string.  Use {0} to represent where the featurename goes</param>
        /// <param name="featureName">Current featurename to be plugged into the {0} term</param>
        private void ReportBorrowProgress(String format, String featureName)
        {
            int percentThrough;

            lock (borrowCountLock)
            {
                // Each feature adds 50 when started and 50 when completed, so the bar reaches 100
                // only when every feature has done both. For example, with 4 features, 3 started
                // and 1 completed gives (3+1)*50/4 = 50. A cancelled borrow counts as started
                // again in OnBorrowCompleted so that it still contributes its full 100.
                percentThrough = (startedBorrows + completedBorrows) * 50 / pendingBorrowInitialCount;
            }

            String statusString = String.Format(format, featureName);
            view.ProgressFormReportProgress(statusString, percentThrough);
        }

        /// <summary>
        /// Update borrow count for each borrow started and update the progress bar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBorrowStarted(Object sender, BorrowEventArgs e)
        {
            lock (borrowCountLock)
            {
                startedBorrows++;
            }

            ReportBorrowProgress(Strings.BorrowProgressDetail, e.FeatureName);
        }

        /// <summary>
        /// Handler for the BorrowListCompleted which is called once the background worker is done.
        /// Save a reference to any error so the borrow can be canceled, and let borrow finished so that
        /// the borrow canceled can happen immediately rather than timeout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBorrowListCompleted(Object sender, BorrowEventArgs e)
        {
            lock (borrowListExceptionLock)
            {
                borrowListException = e.Error;
            }

            borrowListCompleted.Set();
        }

        private void OnBorrowCompleted(Object sender, BorrowEventArgs e)
        {
            lock (borrowCountLock)
            {
                completedBorrows++;
            }

            if (null != e.Error)
            {
                ReportBorrowProgress(Strings.BorrowProgressCompletedWithError, e.FeatureName);
                view.ProgressFormAddResult(e.FeatureName + ": " + e.Error.Message);
            }
            else if (e.Cancelled)
            {
                lock (borrowCountLock)
                {
                    // A cancelled borrow may never have raised BorrowStarted, so it is counted as
                    // started here to keep the percentage moving toward 100.
                    startedBorrows++;
                }

                ReportBorrowProgress(Strings.BorrowProgressCancelled, e.FeatureName);
            }
            else
            {
                // The indexer throws KeyNotFoundException when the key is absent, so the null
                // check below only catches keys that are present with a null value.
                FeatureInfo feature = featuresBeingBorrowed[e.KeyForBorrow];

                if (null != feature)
                    successfulBorrows.Add(feature);

                ReportBorrowProgress(Strings.BorrowProgressCompletedSuccessfully, e.FeatureName);
            }
        }

        /// <summary>
        /// List of features in features parameter are borrowed.
        /// </summary>
        /// <param name="features"></param>
        private void DoBorrows(List<FeatureInfo> features, BorrowParameters borrowParameters)
        {
            // Return immediately if there are no features to borrow.
            if (features.Count < 1)
            {
                return;
            }

            this.view.ProgressFormCreate(Strings.BorrowProgress);

            // Async off the work
            Action<List<FeatureInfo>, BorrowParameters> callback = new Action<List<FeatureInfo>, BorrowParameters>(BorrowBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(features, borrowParameters, null, null);

            // Run modal while we're getting it done.
            this.view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you might leak something.
            callback.EndInvoke(callbackResult);
        }

        public void ConfigureAutoRenewal(bool autoRenewalEnbled)
        {
            model.ConfigureAutoRenewal(autoRenewalEnbled);
        }

        public void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes)
        {
            model.ConfigureAutoRenewTimer(periodicCheckRenewalInMinutes);
        }
        #endregion

        #region Get Activation Page

        /// <summary>
        /// Attempts to locate a removable device on which to save new activation files.
        /// If none found, returns the desktop folder.
        /// </summary>
        public string GetDefaultDataFileLocation()
        {
            IEnumerable<DriveInfoPlus> removables = DriveInfoPlus.GetRemovableDrives();

            // First check for a removable device containing an "Activations" folder.  Future requests might
            // refresh this device, so supporting this active management is worthwhile.
            foreach (var removableDevice in removables)
            {
                // A drive reporting zero free space is skipped because nothing could be written to
                // it.
                if (0 != removableDevice.AvailableFreeSpace)
                {
                    String driveRoot = removableDevice.RootDirectory.ToString();
                    if (Directory.Exists(Path.Combine(driveRoot, "Activations")))
                    {
                        return driveRoot;
                    }
                }
            }

            // Then any old removeable device should work.
            foreach (var removableDevice in removables)
            {
                DriveInfo drive = removableDevice;

                if (0 != drive.AvailableFreeSpace)
                {
                    return drive.RootDirectory.ToString();
                }
            }

            // Lastly, nothing available or don't have the space for a single file, use the desktop folder.
            return System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        /// <summary>
        /// Set file reference point of activation files to the default: local computer's license server folder.
        /// </summary>
        public void SetActivationFileDestinationToDefault()
        {
            activationFileDestination = PathElementLocal.Default;
        }

        /// <summary>
        /// Set file reference point of activation files to be a directory called "Activations"
        /// at the root of the removable drive.
        /// </summary>
        /// <param name="driveLetter">Drive letter alone</param>
        public void SetActivationFileDestinationToDrive(String driveLetter)
        {
            if (1 != driveLetter.Length)
            {
                throw new ArgumentException();  // Only parameter is a drive letter - nothing more.
            }

            // For example, "E" becomes "E:\Activations".
            activationFileDestination = driveLetter + @":\Activations";
        }

        /// <summary>
        /// Get file reference point of activation files.  Either PathElementLocal.Default or a path in
        /// drive-letter format (and absolute).
        /// </summary>
        /// <returns></returns>
        public String GetActivationFileDestination()
        {
            return activationFileDestination;
        }

        /// <summary>
        /// Remove all activations not successfully queried from the model.
        /// </summary>
        public void OnResetActivationRequestList()
        {
            if (activationItems.Count < 1)
                return;

            // The list is walked backwards so RemoveAt does not shift entries not yet visited.
            // Requests that succeeded are dropped; failed ones are kept with their error cleared
            // for a retry.
            for (int index = activationItems.Count - 1; index >= 0; index--)
            {
                if (String.IsNullOrEmpty(activationItems[index].queryErrorMessage))
                    activationItems.RemoveAt(index);
                else
                    activationItems[index].queryErrorMessage = String.Empty;
            }
        }

        /// <summary>
        /// Configure the request list with some initial values.
        /// </summary>
        public void SetInitialActivationItems(ActRequestList items)
        {
            if (null != items)
            {
                activationItems.AddRange(items);
            }
        }

        /// <summary>
        /// Add an activation info so the user can fill it out in the UI.
        /// </summary>
        public void OnAddActivationInfoRequest()
        {
            ActRequest request = new ActRequest();
            activationItems.Add(request);

            NotificationEventArgs eventArgs = new NotificationEventArgs();
            eventArgs["ItemAdded"] = request;

            NotificationCenter.PostNotification(this, "GetActivationRowAppended", eventArgs);
        }

        /// <summary>
        /// Remove the selected activation info from the request list.
        /// </summary>
        public void OnRemoveActivationInfoRequest(ActRequestList objectsToRemove)
        {
            ActRequestList itemsRemoved = new ActRequestList();

            foreach (ActRequest objectToRemove in objectsToRemove)
            {
                if (null != objectToRemove)
                {
                    activationItems.Remove(objectToRemove);
                    itemsRemoved.Add(objectToRemove);
                }
            }

            NotificationEventArgs eventArgs = new NotificationEventArgs();
            eventArgs["ItemsRemoved"] = itemsRemoved;

            NotificationCenter.PostNotification(this, "GetActivationRowsRemoved", eventArgs);
        }

        /// <summary>
        /// Make asynchronous query of the web service.
        /// Return true if successful, false otherwise.  A successful query is a query that does not
        /// throw an exception.  An unsuccessful query likely threw an exception.
        /// </summary>
        /// <returns></returns>
        public bool OnQueryWebService()
        {
            DoQuery(activationItems);
            return querySuccess;
        }

        private void QueryBackgroundTask(ActRequestList reqList)
        {
            view.ProgressFormWaitForLoad();

            try
            {
                querySuccess = false;
                model.QueryActivationWS(reqList);

                int errorCount = 0;
                foreach (var request in reqList)
                {
                    if (eActReqSuccess.success != request.success)
                    {
                        errorCount++;
                        string errorMessage = String.Format(Strings.QueryErrorFormatString, request.serial, request.productKey, request.queryErrorMessage);
                        view.ProgressFormAddResult(errorMessage);
                    }
                }

                // The query counts as successful when at least one request succeeded. The renewal
                // check runs only in that case and may add renewal errors to the count.
                if (errorCount < reqList.Count)
                {
                    errorCount = CheckForActivationsToBeRenewed(reqList, errorCount);
                    querySuccess = true;
                }

                if (errorCount > 0)
                {
                    NotificationEventArgs eventArgs = new NotificationEventArgs();
                    eventArgs["RequestList"] = reqList;
                    NotificationCenter.PostNotification(this, "QueryWSHadErrors", eventArgs);
                }

                view.ProgressFormUpdateProgress(Strings.QueryComplete);
            }
            finally
            {
                view.ProgressFormClose();
            }
        }

        private void DoQuery(ActRequestList reqList)
        {
            if (reqList.Count < 1)
            {
                return;
            }

            foreach (ActRequest req in reqList)
            {
                req.queryErrorMessage = String.Empty; // Set to "" to ensure query is actually sent out.
                req.HostID = null;
            }

            view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceQueryStatus);

            // Async off the work
            Action<ActRequestList> callback = new Action<ActRequestList>(QueryBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(reqList, null, null);

            // Run modal while we're getting it done.
            view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you might leak something.
            callback.EndInvoke(callbackResult);
        }

        private int CheckForActivationsToBeRenewed(ActRequestList reqList, int errorCount)
        {
            view.ProgressFormUpdateProgress(Strings.QueryRenewalCheckInProgress);

            var results = MapActRequestListToRefreshListFromLocalActivations(reqList, OnGetRefreshList(true));
            if (results.Count > 0)
            {
                view.ProgressFormReportProgress(string.Format(Strings.QueryRenewalCheck, results.Count), 60);

                model.CanRefreshViaActivationWS(results);
                var refreshList = new RefreshList();
                foreach (RefreshInfo refreshInfo in results)
                {
                    if (refreshInfo.DisplayOnRefreshable)
                        refreshList.Add(refreshInfo);
                }
                if (refreshList.Count > 0)
                {
                    // The progress text lists at most three serial numbers and notes that there
                    // are more.
                    int maxSerialNumbers = 3;
                    view.ProgressFormUpdateProgress(String.Format(Strings.QueryRenewal, NumberOfSerialNumbersToRenew(refreshList), GetSerialNumbersForProgressDisplay(refreshList, maxSerialNumbers)));
                    RefreshWithInternet(refreshList);

                    if (null != refreshList && refreshList.Count > 0)
                    {
                        foreach (RefreshInfo refreshInfo in refreshList)
                        {
                            if (!String.IsNullOrEmpty(refreshInfo.RehostInfo.Error))
                            {
                                errorCount++;
                                view.ProgressFormAddResult(refreshInfo.RehostInfo.Error);
                            }
                        }
                    }
                }
            }

            if (errorCount > 0)
            {
                NotificationEventArgs eventArgs = new NotificationEventArgs();
                eventArgs["RequestList"] = reqList;
                NotificationCenter.PostNotification(this, "QueryWSHadErrors", eventArgs);
            }
            return errorCount;
        }

        private RefreshList MapActRequestListToRefreshListFromLocalActivations(ActRequestList requestList, RefreshList localActivations)
        {
            RefreshList results = new RefreshList();

            foreach (ActRequest request in requestList)
            {
                if (request.success == eActReqSuccess.success)
                {
                    String serial = request.serial;
                    foreach (RefreshInfo refreshInfo in localActivations)
                    {
                        // A request can match several local activations with the same serial
                        // number, and each match is added.
                        if (serial.Equals(refreshInfo.RehostInfo.SerialNumber))
                        {
                            results.Add(refreshInfo);
                        }

                    }
                }
            }
            return results;
        }

        private string GetSerialNumbersForProgressDisplay(RefreshList refreshList, int maxSerialNumbers)
        {
            string result = "";

            if (0 < refreshList.Count)
            {
                List<String> uniqueSerialNumbers = SerialNumbersToRenew(refreshList);
                result = String.Join(", ", uniqueSerialNumbers.Take(maxSerialNumbers).ToArray());
                if (uniqueSerialNumbers.Count > maxSerialNumbers)
                    result += " " + Strings.QueryLotsOfRenewals;
            }

            return result;
        }

        private int NumberOfSerialNumbersToRenew(RefreshList refreshList)
        {
            return SerialNumbersToRenew(refreshList).Count;
        }

        private List<String> SerialNumbersToRenew(RefreshList refreshList)
        {
            List<String> uniqueSerialNumbers = new List<String>();

            foreach (RefreshInfo refreshInfo in refreshList)
            {
                if (!uniqueSerialNumbers.Contains(refreshInfo.RehostInfo.SerialNumber))
                {
                    uniqueSerialNumbers.Add(refreshInfo.RehostInfo.SerialNumber);
                }
            }

            return uniqueSerialNumbers;
        }

        /// <summary>
        /// Return a reference to the list of activation requests submitted to this model
        /// or null if no requests exist.
        /// </summary>
        public ActRequestList OnGetActivationRequestList()
        {
            return activationItems;
        }

        public bool OnRequestActivationsFromWebService()
        {
            DoGetActivations(activationItems);

            // If we are rehosting an activation that has been requested,
            // remove the current activations from the transport file as a commiting
            // of the activation files will be done when the activations are received from
            // the web.
            var bindingsByFile = new Dictionary<String, HashSet<BindingInfo>>();
            foreach (var req in activationItems)
            {
                // Only retrieved requests for remote CodeMeter hosts that were acknowledged are
                // collected, grouped by their source transport file name in upper case.
                if ((eActReqSuccess.retrieved == req.success) && (false == req.HostID.IsLocal))
                {
                    if (null != req.HostID.AsCodeMeter)
                    {
                        if (req.acknowledgeStatus.Success)
                        {
                            String sourceTransportFile = req.HostID.LoadedFromTransportFileName.ToUpperInvariant();
                            if (!bindingsByFile.ContainsKey(sourceTransportFile))
                            {
                                HashSet<BindingInfo> bindings = new HashSet<BindingInfo>();
                                bindings.Add(req.HostID.AsCodeMeter);
                                bindingsByFile[sourceTransportFile] = bindings;
                            }
                            bindingsByFile[sourceTransportFile].Add(req.HostID); 
                        }
                    }
                }
            }

            
            foreach (var fileToScan in bindingsByFile.Keys)
            {
                TransportFile scanFile = new TransportFile(fileToScan);
                scanFile.Read();

                foreach (var binding in bindingsByFile[fileToScan])
                {
                    scanFile.RemoveBinding(binding.ComputerName, binding.HostID);
                    // Bindings that are written to activations are removed from the transport file
                    // and from the imported cache, so they are not offered again.
                    importedBindingCache.RemoveAll(b => b.IsDuplicateOf(binding));
                }

                try
                {
                    scanFile.Write();
                }
                catch (Exception)
                {
                    // A failed write marks the whole get-activation operation as unsuccessful,
                    // even though the activations were already retrieved.
                    getActivationSuccess = false;
                }
            }

            return getActivationSuccess;
        }

        public List<string> OnGetActivationFileList()
        {
            return activationFileList;
        }
        private void GetActivationBackgroundTask(ActRequestList reqList)
        {
            /// Split lists into their respective buckets - based on destination
            view.ProgressFormWaitForLoad();
            Dictionary<string, ActRequestList> reqLists = new Dictionary<string, ActRequestList>();

            foreach (var req in reqList)
            {
                ActRequestList aReqList = null;

                // Requests are grouped by destination so the model gets one retrieval call per
                // destination.
                if (reqLists.TryGetValue(req.Destination, out aReqList))
                {
                    aReqList.Add(req);
                }
                else
                {
                    aReqList = new ActRequestList();
                    aReqList.Add(req);

                    reqLists.Add(req.Destination, aReqList);
                }
            }

            try
            {
                foreach (var aReqList in reqLists.Values)
                {
                    var results = model.RetrieveFromActivationWS(aReqList, importedBindingCache, ref activationFileList);

                    // Success is set as soon as any destination call returns without throwing.
                    getActivationSuccess = true;
                    if (results != null)
                    {
                        foreach (var result in results)
                        {
                            view.ProgressFormAddResult(result);

                            
                                // A notification is posted once for every result line, each time
                                // carrying the full result list.
                                NotificationEventArgs eventArgs = new NotificationEventArgs();
                                eventArgs["RequestList"] = reqList;
                                eventArgs["ErrorResult"] = results;
                                NotificationCenter.PostNotification(this, "GetActivationWSHadErrors", eventArgs);
                        }
                    }

                }
            }
            finally
            {
                view.ProgressFormClose();
            }
        }

        private void DoGetActivations(ActRequestList reqList)
        {
            ActRequestList reqListTemp = new ActRequestList();

            foreach (ActRequest req in reqList)
            {
                // Only requests with a positive requested count are sent. When none qualify, the
                // operation is reported as successful without contacting the service.
                if (0 < req.numberRequest)
                    reqListTemp.Add(req);
            }

            if (reqListTemp.Count < 1)
            {
                getActivationSuccess = true;
                return;
            }

            foreach (ActRequest req in reqListTemp)
            {
                req.queryErrorMessage = null; //Reset to nothing, re-query occurred
            }

            view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceFetchStatus);

            // Async off the work
            Action<ActRequestList> callback = new Action<ActRequestList>(GetActivationBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(reqListTemp, null, null);

            // Run modal while we're getting it done.
            view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you ight leak something.
            callback.EndInvoke(callbackResult);
        }
        #endregion

        #region Move activation files

        /// <summary>
        /// Move incoming legacy activation files from the source path to our local's license server folder
        /// </summary>
        /// <param name="sourcePath">Base path of where to look for activations</param>
        public void OnMoveToDefaultFrom(String sourcePath)
        {
            // The results are of this move only, also when it finds nothing to move.
            moveFileResults.Clear();

            if (!Directory.Exists(sourcePath))
                return;

                // Search sourcePath for activations
                Dictionary<String, MoveStrategy> filesToBeMoved = model.GetLicenseFilesForThisComputer(sourcePath);

                if (1 > filesToBeMoved.Count)
                {
                    return;
                }

                view.ProgressFormCreate(Strings.MovingActivationFiles);

                // Async off the work
                Action<Dictionary<String, MoveStrategy>> callback = new Action<Dictionary<String, MoveStrategy>>(GetNewFileMoveBackgroundTask);
                IAsyncResult callbackResult = callback.BeginInvoke(filesToBeMoved, null, null);

                // Run modal while we're getting it done.  Require an OK press to finish after activations are done. (TFS 2210 RR.1	)
                view.ProgressFormShowModal();

                // Docs suggest you must call EndInvoke or you might leak something.
                callback.EndInvoke(callbackResult);
            }

        private Dictionary<String, MoveStrategy> GetLicensesInHostSpecificFolder(IEnumerable<DriveInfoPlus> drives)
        {
            Dictionary<String, MoveStrategy> filesToBeMoved = new Dictionary<String, MoveStrategy>();

            foreach (DriveInfoPlus drive in drives)
            {
                String activationsPath = Path.Combine(drive.Name, "Activations");
                activationsPath = Path.Combine(activationsPath, Dns.GetHostName());
                filesToBeMoved = model.GetLicenseFilesForThisComputer(activationsPath);
                if (filesToBeMoved.Count > 0)
                {
                    // This stops at the first drive holding files that are not already in the
                    // activation folder. Drives whose files are all present are cleared and
                    // skipped.
                    if (!model.DoAllFilesExistInActivationFolder(filesToBeMoved.Keys))
                        break;
                    
                    filesToBeMoved.Clear();
                }
            }

            return filesToBeMoved;
        }

        private Dictionary<String, MoveStrategy> GetLicensesInRemovableDeviceRoot(IEnumerable<DriveInfoPlus> drives)
        {
            Dictionary<String, MoveStrategy> filesToBeMoved = new Dictionary<String, MoveStrategy>();

            foreach (DriveInfoPlus drive in drives)
            {
                String activationsPath = drive.Name;
                filesToBeMoved = model.GetLicenseFilesForThisComputer(activationsPath);
                if (filesToBeMoved.Count > 0)
                {
                    if (!model.DoAllFilesExistInActivationFolder(filesToBeMoved.Keys))
                        break;

                    filesToBeMoved.Clear();
                }
            }

            return filesToBeMoved;
        }

        public void StartIncomingLicenseFileSearch()
        {
            view.ProgressFormIndeterminateCreate(Strings.ImportLicenseScanningCaption, Strings.ImportLicenseScanningText);

            Action callback = new Action(GetDefaultSourceFolderBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(null, null);

            view.ProgressFormShowModal();

            callback.EndInvoke(callbackResult);
        }

        private void GetDefaultSourceFolderBackgroundTask()
        {
            String licenseFilesDirectory = String.Empty;

            view.ProgressFormWaitForLoad();

            try
            {
                IEnumerable<DriveInfoPlus> removables = DriveInfoPlus.GetRemovableDrives();

                // 1st priority - something in \Activations\<hostname>
                Dictionary<String, MoveStrategy> filesToBeMoved = GetLicensesInHostSpecificFolder(removables);
                if (filesToBeMoved.Count > 0)
                {
                    licenseFilesDirectory = Path.GetDirectoryName(filesToBeMoved.Keys.First());
                }
                else
                {
                    // 2nd priority - something in the root of a removable drive
                    filesToBeMoved = GetLicensesInRemovableDeviceRoot(removables);
                    if (filesToBeMoved.Count > 0)
                    {
                        licenseFilesDirectory = Path.GetDirectoryName(filesToBeMoved.Keys.First());
                    }
                    else
                    {
                        // 3rd priority - something found on the desktop
                        String directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        filesToBeMoved = model.GetLicenseFilesForThisComputer(directoryPath);
                        if (filesToBeMoved.Count > 0)
                        {
                            // Desktop files that already exist in the activation folder count as
                            // nothing found.
                            if (model.DoAllFilesExistInActivationFolder(filesToBeMoved.Keys))
                            {
                                //Reset for "nothing found" case
                                licenseFilesDirectory = String.Empty;
                            }
                            else
                            {
                                licenseFilesDirectory = directoryPath;
                            }
                        }
                    }
                }
            }
            catch
            {
                // A failed scan is reported as whatever was found so far.
            }
            finally
            {
                view.ProgressFormClose();
            }


            if (!String.IsNullOrEmpty(licenseFilesDirectory))
            {
                NotificationEventArgs eventArgs = new NotificationEventArgs();
                eventArgs["Folder"] = licenseFilesDirectory;
                NotificationCenter.PostNotification(this, "FoundIncomingLicenseFiles", eventArgs);
            }
        }

        private delegate void FileCopyBackgroundTaskDelegate(List<String> sourceFiles);

        /// <summary>
        /// Copy incoming legacy activation files from the location of the input files list
        /// to our local's license server folder
        /// </summary>
        /// <param name="files">Incoming files to copy, key full path with name of file, value = MoveStrategy</param>
        private void GetNewFileMoveBackgroundTask(Dictionary<String, MoveStrategy> files)
        {
            bool userCanceled = false;

            moveFileResults.Clear();

            view.ProgressFormWaitForLoad();

            try
            {
                int countFilesMoved = 0;
                foreach (String sourcePath in files.Keys)
                {
                    if (!userCanceled)
                    {
                        // The percentage is taken before the counter is incremented, so the bar
                        // runs from 0 up to (n-1)*100/n and never shows 100.
                        view.ProgressFormReportProgress(String.Format(Strings.Moving, sourcePath), (countFilesMoved * 100) / files.Count);
                        countFilesMoved++;
                        try
                        {
                            String activationFile = String.Empty;
                            switch (files[sourcePath])
                            {
                                case MoveStrategy.MOVE_ACTIVATION:
                                    activationFile = model.MoveActivationFile(Path.GetFileName(sourcePath), Path.GetDirectoryName(sourcePath), model.LocalActivationFolder);
                                    break;

                                case MoveStrategy.COPY_ACTIVATION:
                                    activationFile = model.CopyActivationFile(Path.GetFileName(sourcePath), Path.GetDirectoryName(sourcePath), model.LocalActivationFolder);
                                    break;

                                case MoveStrategy.CODEMETER_UPDATE:
                                    activationFile = sourcePath;
                                    model.ImportCodeMeterUpdateFile(Path.GetDirectoryName(sourcePath), Path.GetFileName(sourcePath));
                                    break;
                            }

                            // For a CodeMeter update the key is the full source path; for moved or
                            // copied files it is the name returned by the model. A duplicate key
                            // would throw, and that lands in the catch below.
                            moveFileResults.Add(activationFile, string.Empty);
                        }
                        catch (Exception ex)
                        {
                            view.ProgressFormAddResult(ex.Message);
                            moveFileResults.Add(Path.GetFileName(sourcePath), ex.Message);
                        }
                    }

                    // A cancel stops the remaining files from being processed, but the loop still
                    // walks the rest of the keys.
                    if (view.ProgressFormUserCanceled)
                    {
                        view.ProgressFormAddResult(Strings.CopyCanceledByUser);
                        userCanceled = true;
                    }
                }

            }
            finally
            {
                view.ProgressFormClose();
            }
        }
        #endregion

        #region API

        public BindingDestination GetDefaultDestination(BindingInfo binding, ProductVersionItem selectedVersion, BindingList<BindingDestination> destinationList, IList<BindingDestination> availableDestinations, out bool canChangeDefaultDestination)
        {
            BindingDestination defaultDestination = null;
            canChangeDefaultDestination = false;

            BindingDestinationSelector destinationSelector = binding.DestinationSelector;

            if ((null != destinationSelector) && availableDestinations.Any())
            {
                var availableDrivesForBinding = destinationSelector.Filter(availableDestinations);

                UpdateDriveDestinationList(destinationList, availableDrivesForBinding);

                // When no drive suits the binding, the current transport file folder and the
                // default data location are offered as candidates.
                if (0 >= availableDrivesForBinding.Count)
                {
                    // Add in special handling for defaults
                    // FNP - prefer the same folder as the transport file
                    // CM - prefer whatever is loaded into memory
                    // Both, prefer the default destination

                    // Default destination - FIRST priority
                    String defaultDestinationPath = GetDefaultDataFileLocation();
                    String currentSelectionPath = binding.LoadedFromTransportFileName;

                    BindingDestination defaultBindingDestination = GenerateBindingDestinationFromPath(defaultDestinationPath);
                    BindingDestination currentSelectionBindingDestination = GenerateBindingDestinationFromPath(currentSelectionPath);

                    // Setting current export to go to the top
                    if (currentSelectionBindingDestination != null)
                    {
                        availableDrivesForBinding.Add(currentSelectionBindingDestination);
                    }

                    if (defaultBindingDestination != null)
                    {
                        availableDrivesForBinding.Add(defaultBindingDestination);
                    }
                }

                defaultDestination = destinationSelector.SelectDefault(availableDrivesForBinding);

                canChangeDefaultDestination = destinationSelector.CanChangeDefault(availableDrivesForBinding);

                // A CodeMeter-only binding not loaded from a transport file defaults to its own
                // description path when the chosen version also supports FlexNet, Csf or Swarms.
                if (binding.AsCodeMeter != null && binding.AsFlexNet == null &&
                    selectedVersion != null)
                {
                    if (selectedVersion.TechSupported.HasFlag(TechSupportedFlags.FlexNet) ||
                        selectedVersion.TechSupported.HasFlag(TechSupportedFlags.Csf) ||
                        selectedVersion.TechSupported.HasFlag(TechSupportedFlags.Swarms))
                    {
                        if (binding.AsCodeMeter.LoadedFromTransportFileName == null)
                        {
                            defaultDestination = GenerateBindingDestinationFromPath(binding.Description);
                        }
                    }
                }
            }

            return defaultDestination;
        }

        private BindingDestination GenerateBindingDestinationFromPath(String path)
        {
            String newBindingPath = path;
            // The drive letter stays at this initial value whenever the path is null or one
            // character long; it is never parsed from such input.
            String newDriveLetter = "n\u0007";
            if ((null != path) && (1 < path.Count()))
            {
                try
                {
                    newDriveLetter = path.Substring(0, 1);

                    // try to chop off the file directory if there is one.
                    int positionOfDotExtension = path.LastIndexOf(".");
                    int positionOfLastSlash = path.LastIndexOf(@"\");

                    // Following to resolve a valid filename containing a '.' in the file name,
                    // we scan for the slash, if not found then we're done, let the full path add rule.
                    if ((-1 != positionOfDotExtension) && (positionOfDotExtension > positionOfLastSlash))
                    {
                        // A dot after the last backslash is taken for a file name, which is cut
                        // back to the last backslash; a dot in a folder's name keeps the whole
                        // path. With no backslash at all Substring throws, which the catch turns
                        // into keeping the whole path.
                        newBindingPath = path.Substring(0, path.LastIndexOf(@"\"));
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Suppress exceptions - just use the value for newBindingPath in case of exceptions
                }
            }

            // Example: "E:\data\transport.xml" gives drive "E", path "E:\data\Activations" and
            // base "E:\data".
            return new BindingDestination(newDriveLetter, newBindingPath + @"\Activations", newBindingPath);
        }

        public BindingInfo GetBinding(BindingInfo currentBinding, BindingCollection bindings, IEnumerable<ProductVersionItem> productVersionItems, ProductVersionItem selectedVersionItem)
        {
            BindingInfo newPreferredBinding = currentBinding;

            if ((null != productVersionItems) && (0 != productVersionItems.Count()))
            {
                ProductVersionItem productItem = selectedVersionItem ?? productVersionItems.FirstOrDefault();

                // Check if current preferred binding is still valid
                bool currentStillValid = false;
                if (newPreferredBinding != null)
                {
                    currentStillValid = BindingCollection.Find(bindings.EverythingEnumerator, b => b.HostID.ToUpperInvariant() == newPreferredBinding.HostID.ToUpperInvariant()) != null;
                }
                
                // The current binding is kept only if it is still present among the bindings and
                // supports the version's technology. Otherwise the first supporting binding is
                // chosen, and a local one wins if found.
                if ((newPreferredBinding == null) || !(newPreferredBinding.BindingSupportsProductVersionTechnology(productItem.TechSupported)) || !currentStillValid)
                {
                    // Preferred binding not set, look for a bindings whose supported technology intersects
                    // with the requested technology.  Additionally, prefer the local binding.
                    foreach (var binding in bindings.EverythingEnumerator)
                    {
                        if (binding.BindingSupportsProductVersionTechnology(productItem.TechSupported))
                        {
                            if ((newPreferredBinding == null) || !(newPreferredBinding.BindingSupportsProductVersionTechnology(productItem.TechSupported)))
                            {
                                newPreferredBinding = binding;
                            }
                            
                            // If it is the local binding, set this one to be preferred
                            else if (BindingTypeCode.Local == binding.BindingType)
                            {
                                newPreferredBinding = binding;
                            }
                        }
                    }
                    
                    // Ya - if you got here, we found nothing that supported it, zero out the selection.
                    if ((newPreferredBinding != null) && !(newPreferredBinding.BindingSupportsProductVersionTechnology(productItem.TechSupported)))
                    {
                        newPreferredBinding = null;
                    }
                }
            }
            else
            {
                // No product versions, use the local binding.
                newPreferredBinding = GetLocalBinding(bindings);
            }

            return newPreferredBinding;
        }


        private BindingInfo GetLocalBinding(BindingCollection bindings)
        {
            return bindings.EverythingEnumerator.FirstOrDefault(b => b.BindingType == BindingTypeCode.Local);
        }

        private void UpdateDriveDestinationList(BindingList<BindingDestination> availableDrivesForBinding, IList<BindingDestination> destinations)
        {
            // The list is synced in place, adding and then removing entries, because it is a
            // BindingList bound to the UI. Entries are compared by drive letter only.
            foreach (var driveToAdd in destinations.Except(availableDrivesForBinding, new BindingDestinationComparer()).ToList())
            {
                availableDrivesForBinding.Add(driveToAdd);
            }

            // BindingList does not provide a RemoveAll.
            foreach (var driveToRemove in availableDrivesForBinding.Except(destinations, new BindingDestinationComparer()).ToList())
            {
                availableDrivesForBinding.Remove(driveToRemove);
            }
        }

        private sealed class BindingDestinationComparer : IEqualityComparer<BindingDestination>
        {
            public bool Equals(BindingDestination firstDestination, BindingDestination secondDestination)
            {
                // Equality is by drive letter alone, so two destinations on one drive count as
                // equal.
                return firstDestination.DriveLetter == secondDestination.DriveLetter;
            }

            public int GetHashCode(BindingDestination bindingDestination)
            {
                if (null == bindingDestination)
                    return 0;

                return bindingDestination.DriveLetter.GetHashCode();
            }
        }

        #endregion

        #region Help
        private string ContextToString(List<PageID> context)
        {
            List<String> contextStrings = new List<string>();
            context.ForEach(delegate(PageID pageID)
            {
                contextStrings.Add(pageID.ToString());
            });
            contextStrings.Reverse();
            return String.Join(".", contextStrings.ToArray());
        }

        public void OnHelpRequest(List<PageID> context)
        {
            String helpTopicPath = model.HelpDirectory + @"\index.htm";
            view.ShowHelp(helpTopicPath);
        }

        public void OnLearnMoreRequest(List<PageID> context)
        {
            bool helpTopicFound = false;

            String helpTopicHtmlName = "index.htm";

            // The by-file contexts are checked first because they override page-specific topics.
            if (BorrowByFileContext(context))
            {
                helpTopicHtmlName = "369460.htm";
                helpTopicFound = true;
            }
            else if (ReturnByFileContext(context))
            {
                helpTopicHtmlName = "369474.htm";
                helpTopicFound = true;
            }


            if (!helpTopicFound)
            {
                // Context is searched in order and the first page with a topic wins. The rehost
                // selection pages pick a topic by connection type.
                foreach (PageID pageID in context)
                {
                    switch (pageID)
                    {
                        case PageID.Home:
                            helpTopicHtmlName = "index.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.FindAvailableActivations:
                            helpTopicHtmlName = "22699.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.GetNewActivations:
                            helpTopicHtmlName = "22700.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.GetNewActivationStep2:
                        case PageID.GetNewActivationStep3:
                        case PageID.GetNewActivationStep4:
                        case PageID.GetNewActivationChooseDestination:
                            helpTopicHtmlName = "25124.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.GetNewActivationChooseInternetNearPhase:
                        case PageID.GetNewActivationGetDownloadedFilesLocation:
                        case PageID.GetNewActivationCopyFilesConfirmation:
                        case PageID.GetNewActivationStepGetDataFile:
                        case PageID.GetNewActivationStepGetBindings:
                        case PageID.GetNewActivationStepCreateDataFile:
                            helpTopicHtmlName = "25128.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.GetNewActivationStepGatherInfo:
                        case PageID.GetNewActivationStepTechSupport:
                        case PageID.GetNewActivationStepManualCreate:
                            helpTopicHtmlName = "22726.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.BorrowActivations:
                        case PageID.BorrowSelect:
                        case PageID.BorrowSetTerm:
                            helpTopicHtmlName = "22721.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.ReturnActivations:
                        case PageID.ReturnSelect:
                            helpTopicHtmlName = "22761.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.RehostDisconnectedStart:
                        case PageID.RehostSelectActivationsWithInternet:
                        case PageID.RehostSelectActivationsNearInternet:
                        case PageID.RehostSelectActivationsNoInternet:
                            switch (rehostConnectionType)
                            {
                                case ConnectionType.InternetOnThisComputer:
                                    helpTopicHtmlName = "22728.htm";
                                    helpTopicFound = true;
                                    break;
                                case ConnectionType.InternetOnAnotherComputer:
                                    helpTopicHtmlName = "rehost_activations_later.htm";
                                    helpTopicFound = true;
                                    break;
                                case ConnectionType.NoInternet:
                                    helpTopicHtmlName = "22735.htm";
                                    helpTopicFound = true;
                                    break;
                            }
                            break;
                        case PageID.RehostEndInternetFail:
                        case PageID.RehostEndInternetSuccess:
                            helpTopicHtmlName = "22728.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.RehostGetTransportFileName:
                        case PageID.RehostEndOtherInternet:
                        case PageID.RehostEndOtherInternetPhase2:
                            helpTopicHtmlName = "rehost_activations_later.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.RehostEndNoInternet:
                            helpTopicHtmlName = "22735.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.ManageServer:
                            helpTopicHtmlName = "28910.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.FileAccess:
                            helpTopicHtmlName = "22780.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.ShowBindings:
                            helpTopicHtmlName = "39772.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.Refresh:
                        case PageID.RefreshSelections:
                            helpTopicHtmlName = "284454.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.ConfigAutoRenewal:
                            helpTopicHtmlName = "302257.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.ConfigCMServer:
                            helpTopicHtmlName = "284364.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.LegalNotices:
                            helpTopicHtmlName = "196866.htm";
                            helpTopicFound = true;
                            break;
                        case PageID.RefreshDisconnected:
                        case PageID.RefreshGetDataFile:
                        case PageID.RefreshCreateDataFile:
                        case PageID.RefreshGetTransportFileName:
                        case PageID.RefreshEndSuccessDisconnected:
                            helpTopicHtmlName = "378625.htm";
                            helpTopicFound = true;
                            break;
                    }
                    if (helpTopicFound)
                    {
                        break;
                    }
                }
            }

            if (!helpTopicFound)
            {
                Tracer.TraceVerbose(String.Format("Couldn't locate help for context: {0}", ContextToString(context)));
            }
            string helpPath = model.HelpDirectory + @"\" + helpTopicHtmlName;
            view.ShowHelp(helpPath);
        }

        private bool BorrowByFileContext(List<PageID> context)
        {
            return context.Contains(PageID.BorrowByFileSetup);
        }

        private bool ReturnByFileContext(List<PageID> context)
        {
            return context.Contains(PageID.ReturnByFileSetup);
        }


        #endregion

        #region Find Available Page

        /// <summary>
        /// Accessor for list of features for Presenter - used by the borrow by file flow to scan the list and find the feature
        /// that matches what is in the transport file.  (There should not be more than one.)
        /// </summary>
        /// <returns></returns>
        public ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> OnGetFeatureListOnBorrowPage()
        {
            return featureListOnBorrowPage;
        }

        /// <summary>
        /// Accessor for list of features for Presenter - used by the borrow by file flow to scan the list and find the feature
        /// that matches what is in the transport file.  (There should not be more than one.)
        /// </summary>
        /// <returns></returns>
        public ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> OnGetFeatureListOnReturnPage()
        {
            return featureListOnReturnPage;
        }

        /// <summary>
        /// Accessor for list of features for Presenter - used by the borrow by file flow to scan the list and find the feature
        /// that matches what is in the transport file.  (There should not be more than one.)
        /// </summary>
        /// <returns></returns>
        public ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> OnGetFeatureListOnFindAvailablePage()
        {
            return featureListOnFindAvailablePage;
        }


        /// <summary>
        /// User has requested the features (currently available) on this computer be refreshed with up
        /// to date information.
        /// </summary>
        public void OnFeatureRefreshRequested()
        {
            if (model.RefreshFeatureListAsync())
            {
                featureListOnBorrowPage.Clear();    // Clears both display and done sets
                featureListOnFindAvailablePage.Clear();   // Clears both display and done sets
                featureListOnReturnPage.Clear();   // Clears both display and done sets
            }
        }

        /// <summary>
        /// Start the refresh background task.  UI controls disabled while this task is running.
        /// </summary>
        /// <param name="sender">Object that performed the work</param>
        /// <param name="eventArgs">System-supplied object we ignore</param>
        private void OnRefreshFeatureListBegin(Object sender, ProgressChangedEventArgs eventArgs)
        {
            borrowedFeatures = new List<FeatureInfo>();
            view.SetBorrowedFeatures(borrowedFeatures);

            view.SetRefreshFeaturesEnabled(false);
            featureListOnBorrowPage.BeginUpdates();     // Sets functions to accomulate instead of update while we load the list.
            featureListOnFindAvailablePage.BeginUpdates();     // Sets functions to accomulate instead of update while we load the list.
            featureListOnReturnPage.BeginUpdates();     // Sets functions to accomulate instead of update while we load the list.
            NotificationCenter.PostNotification(this, "FeatureListRefreshBegin");
        }

        /// <summary>
        /// Keep UI progress bar updated.
        /// </summary>
        /// <param name="sender">Object that performed the work</param>
        /// <param name="eventArgs">Features found and progress percentage</param>
        private void OnRefreshFeatureListChanged(Object sender, FeatureEventArgs eventArgs)
        {
            foreach (FeatureInfo feature in eventArgs.Features)
            {
                // Node-locked features served from a remote server are not shown anywhere.
                if (feature.IsNodeLocked && feature.IsServedRemotely)
                {
                    // Skip adding feature to lists which will make an visible object in UI -FR 2672
                    Tracer.TraceVerbose("Activation \"{0}\" not listed because it is node locked on remote server \"{1}\".", feature.FeatureName, feature.Server);
                    continue;
                }

                if (feature.IsBorrowed && (!feature.IsExpired) && !feature.IsSubFeature())
                {
                    borrowedFeatures.Add(feature);
                    featureListOnReturnPage.UpdateWithPredicate(feature, feature.EqualForBorrow);
                }

                if (feature.IsBorrowable)
                {
                    // Only display "valid" borrow destination containers 
                    if (feature is FeatureInfoCm)
                    {
                        // only customer container or version 4.10 or newer product container
                        var cmFeature = feature as FeatureInfoCm;
                        var source = cmFeature.Source as BindingCmBase;
                        // CodeMeter features can be borrowed only into a customer container, or
                        // into a product container at version 4.10 or later.
                        if (((source != null) && (source.BindingType == BindingTypeCode.CustomerContainer)) ||
                            ((source != null) && (source.BindingType == BindingTypeCode.ProductContainer) &&
                             ((source.BoxInfo.MajorVersion > 4) || ((source.BoxInfo.MajorVersion == 4) && (source.BoxInfo.MinorVersion >= 10)))))
                        {
                            featureListOnBorrowPage.UpdateWithPredicate(feature, feature.EqualForBorrow);
                        }
                    }
                    else
                        featureListOnBorrowPage.UpdateWithPredicate(feature, feature.EqualForBorrow);
                }


                // Always update the find available page, but only update the 
                // borrow list with the predicate (highest PID, version, min term per product)
                featureListOnFindAvailablePage.Update(feature);
            }

            NotificationEventArgs notification = new NotificationEventArgs();
            notification["PercentDone"] = eventArgs.ProgressPercentage;
            NotificationCenter.PostNotification(this, "FeatureListRefreshUpdate", notification);
        }

        /// <summary>
        /// Called once all features have been loaded or none could be found.
        /// </summary>
        /// <param name="sender">Object that performed the work</param>
        /// <param name="eventArgs">System-supplied object we ignore</param>
        private void OnRefreshFeatureListCompleted(Object sender, RefreshFeatureListCompletedEventArgs eventArgs)
        {
            view.SetBorrowedFeatures(borrowedFeatures);
            
            featureListOnBorrowPage.EndUpdates();           // Clears all heldback entries at this point.
            featureListOnFindAvailablePage.EndUpdates();           // Clears all heldback entries at this point.
            featureListOnReturnPage.EndUpdates();           // Clears all heldback entries at this point.

            view.SetRefreshFeaturesEnabled(true);
            NotificationCenter.PostNotification(this, "FeatureListRefreshEnd");
        }

        /// <summary>
        /// Called once the borrowed features have been loaded.
        /// </summary>
        /// <param name="sender">Object that performed the work</param>
        /// <param name="eventArgs">System-supplied object we ignore</param>
        private void OnRefreshBorrowListCompleted(Object sender, ProgressChangedEventArgs eventArgs)
        {
            view.SetBorrowedFeatures(borrowedFeatures);

            NotificationCenter.PostNotification(this, "BorrowListRefreshEnd");
        }

        public void DeleteAutoRenewalNotifications()
        {
            model.DeleteAutoRenewalNotifications();
        }

        public List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature)
        {
            return model.GetInUseDetails(feature);
        }

        public List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature)
        {
            return model.GetBorrowDetails(feature);
        }

        public DateTime? GetBorrowStart(FeatureInfo feature)
        {
            return model.GetBorrowStart(feature);
        }

        /// <summary>
        /// Search local and imported binding destinations and if they match, return the BindingInfo for that destination.
        /// </summary>
        ///<returns>Reference to binding destination if it exists, otherwise null</returns>
        public BindingInfo BindingInfoForText(String bindingText)
        {
            foreach (BindingInfo binding in localBindingCache.DefaultEnumerator)
            {
                if (binding.IsDuplicateOf(bindingText))
                {
                    return binding;
                }
            }

            foreach (BindingInfo binding in importedBindingCache.DefaultEnumerator)
            {
                if (binding.IsDuplicateOf(bindingText))
                {
                    return binding;
                }
            }

            return null;
        }

        /// <summary>
        /// Notification that something has changed the bindings (activation file destinations), and
        /// so the set of valid and won't work destinations must be updated.  Post an event.
        /// </summary>
        private void PostBindingUpdateNotification()
        {
            NotificationEventArgs eventArgs = new NotificationEventArgs();
            eventArgs["LocalBindings"] = localBindingCache;
            eventArgs["ImportedBindings"] = importedBindingCache;
            NotificationCenter.PostNotification(this, "BindingsUpdated", eventArgs);
        }

        /// <summary>
        /// Handler for hardware status changed notifications.  Immediately inform the views
        /// of the change in hardware status.  But be careful, events received and handled here
        /// might originate on the notification thread and not our UI thread.  If so, we must
        /// invoke the "hardware changed" function on our UI thread.
        /// </summary>
        /// <param name="sender">a Presenter, not used here</param>
        /// <param name="e">e a Presenter.eventArgs instance, not used here</param>
        void OnDongleChanged(Object sender, EventArgs e)
        {
            Control syncTo = view.InvocationControl;

            // A dongle event raised off the UI thread is queued and handed to the single
            // dispatcher thread rather than invoked directly.
            if (syncTo.InvokeRequired)
            {
                /// Following a crash dump that was caused when misistification events being sent from notification
                /// thread to the user thread, the code has been changed from using a BeginInvoke to a slightly
                /// slower but more reliable sequence of events.
                ///     1. Queue the dongle change notification
                ///     2. Send a wake-up notification to the dongle-change-notification thread.
                ///     3. The dongle-change-notification thread starts dequeing tasks (now dongle changed notifications
                ///         which are ready to be sent).  A method of sending with blocking call to ensure only one
                ///         at a time is sent is used in the dongle-change-notification thread to accomplish this.
                dongleNotifications.Enqueue(new InvokeOnDongleChangedData(OnDongleChangedViaInvoke, syncTo, sender, e));
                waitHandleQueueNotEmpty.Set();
            }
            else
            {
                OnBindingRefreshRequest();
            }
    }

        /// <summary>
        /// The explicit call on the UI thread to refresh the bindings after a dongle change.
        /// </summary>
        private void OnDongleChangedViaInvoke(Object sender, EventArgs e)
        {
            OnBindingRefreshRequest();
            waitHandle.Set();
        }

        /// <summary>
        /// The dispatcher posts one notification at a time and blocks until the UI handler signals
        /// waitHandle. This ensures only one binding refresh is in flight at once.
        /// </summary>
        private static void InvokeOnDongleChanged()
        {
            try
            {
                while (true)
                {
                    if (!dongleNotifications.IsEmpty)
                    {
                        // There are items ready to process.
                        InvokeOnDongleChangedData notification;
                        if (dongleNotifications.TryDequeue(out notification))
                        {
                            // This BeginInvoke goes to the UI thread. The matching waitHandle.Set
                            // happens in OnDongleChangedViaInvoke after the refresh.
                            notification.control.BeginInvoke(notification.methodToInvoke, new object[] { notification.sender, notification.e });
                        }
                        waitHandle.WaitOne();
                    }
                    else
                    {
                        // Nothing new to process, wait to be awakened by BeginInvoke.
                        waitHandleQueueNotEmpty.WaitOne();
                    }
                }
            }
            catch (ThreadAbortException exception)
            {
                // Do nothing.  Thread is exiting, this is an expected exit path in this thread.
                Tracer.TraceVerbose("InvokeOnDongleChanged() thread exiting due to Abort being called: " + exception.Message);
            }
        }
    
        /// <summary>
        /// Sets the name of the data (transport) file.
        /// </summary>
        /// <param name="fileName">Name of the data file</param>
        public void OnSetDataFileName(String fileName)
        {
            dataFileName = fileName;
        }

        /// <summary>
        /// Sets the folder of the data (transport) file.
        /// </summary>
        /// <param name="filePath">Folder of the data file</param>
        public void OnSetDataFilePath(String filePath)
        {
            dataFilePath = filePath;
        }
    
        /// <summary>
        /// Read the current TransportFile into memory (provided worked just before this is called).
        /// </summary>
        /// <returns>BindingCollection of Bindings from the transport file.</returns>
        public BindingCollection OnReadDataFile(Boolean errorOnNotFound)
        {
            TransportFile transporter = ReadTransportFile(errorOnNotFound);
            if (null != transporter)
            {
                importedBindingCache = transporter.Bindings;
            }
            else
            {
                importedBindingCache = new BindingCollection();
            }
            PostBindingUpdateNotification();
            return importedBindingCache;
        }

        /// <summary>
        /// Add list to the data file to be exported
        /// </summary>
        public void OnWriteDataFile(BindingCollection list)
        {
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath,dataFileName));
            transporter.Read();
            foreach (BindingInfo binding in list.EverythingEnumerator)
            {
                transporter.Bindings.Add(binding);
            }
            transporter.Write();
        }

        public void OnCreateBorrowContext()
        {
            BindingCollection bindings = model.GetCMBindings();

            OnWriteDataFile(bindings);
        }


        /// <summary>
        /// Browse the directory a data file will be written to/loaded from in the user's file system.
        /// </summary>
        public void OnBrowseDataFileDirectory(IWin32Window parentForm)
        {
            OnBrowseDirectory(parentForm, dataFilePath);
        }

        /// <summary>
        /// Return the fully qualified file spec for the data file.
        /// </summary>
        /// <returns>Fully qualified data file path and name</returns>
        public String OnGetDataFileSpec()
        {
            return Path.Combine(dataFilePath, dataFileName);
        }

        /// <summary>
        /// Handle a refresh request
        /// </summary>
        public void OnBindingRefreshRequest()
        {
            model.ResetBindingCache();
            localBindingCache = model.GetBindings();
            PostBindingUpdateNotification();
        }

        /// <summary>
        /// Returns the list of refreshable activations on the system
        /// </summary>
        public RefreshList OnGetRefreshList(bool bCheckCanRefresh)
        {
            return model.GetRefreshList(bCheckCanRefresh);
        }

        /// <summary>
        /// Import refresh data from file.
        /// 
        /// Can't use for refresh any more--If we have multiple receipts for a given
        /// serialnumber, productversion pair we'd be in trouble.
        /// </summary>
        /// <returns>RefreshData object or null if there is any kind of problem.</returns>
        public RefreshData OnImportRefreshData(IWin32Window parentForm, String fileSpec)
        {
            TransportFile transporter = null;

            // The user can retry as often as needed after fixing the file; Cancel returns null.
            while (true)
            {
                try
                {
                    transporter = new TransportFile(fileSpec);
                    transporter.Read();
                }
                catch (TransportFileException ex)
                {
                    if (DialogResult.Cancel == MessageBox.Show(parentForm, ex.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        return null;
                    }

                    continue;
                }

                break;

            }
            model.CanRefreshViaActivationWS(transporter.RefreshList);
            return new RefreshData(transporter.RefreshList, transporter.Bindings, transporter);
        }

        /// <summary>
        /// Returns the list of refreshable activations extracted from a transport file.
        /// 
        /// Can't use for refresh any more--If we have multiple receipts for a given
        /// serialnumber, productversion pair we'd be in trouble.
        /// </summary>
        public RefreshList OnGetImportedRefreshList(TransportFile transporter)
        {
            return model.GetImportedRefreshList(transporter);
        }

        /// <summary>
        /// Returns a sorted list of refreshable items.  It can be used to quickly display
        /// refreshable items in a GUI.  (Refreshable items that have been grouped for
        /// one request to an cm server or associated web services).
        /// </summary>
        public IEnumerable<System.Linq.IGrouping<object, RefreshInfo>> OnGetSortedListOfRefreshableItems(RefreshList refreshList)
        {
            return model.GetSortedListOfRefreshableItems(refreshList, false);
        }

        /// <summary>
        /// Refresh all the items in an item list.
        /// </summary>
        /// <returns>RefreshResult struct with any error code and message we found.</returns>
        public RefreshResult OnRefresh(RefreshList refreshList)
        {
            errorMessageFromBackgroundRefresh = null;

            if (refreshList.Count < 1)
            {
                return new RefreshResult(RefreshResultCode.Success);
            }

            view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceRefreshStatus);

            // Async off the work
            Action<RefreshList> callback = new Action<RefreshList>(RefreshBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(refreshList, null, null);

            // Run modal while we're getting it done.
            view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you ight leak something.
            callback.EndInvoke(callbackResult);

            if (!String.IsNullOrEmpty(errorMessageFromBackgroundRefresh))
            {
                return new RefreshResult(RefreshResultCode.FailButContinue, errorMessageFromBackgroundRefresh);
            }

            refreshResultList = refreshList;
            return new RefreshResult(RefreshResultCode.Success);
        }

        private void RefreshBackgroundTask(RefreshList list)
        {
            view.ProgressFormWaitForLoad();

            try
            {
                RefreshWithInternet(list);
            }
            finally
            {
                view.ProgressFormClose();
            }
        }

        private void RefreshWithInternet(RefreshList list)
        {
            if (null != list && list.Count > 0)
            {
                foreach (RefreshInfo refreshInfo in list)
                {
                    refreshInfo.RehostInfo.GenerateRehostCode();
                }

                errorMessageFromBackgroundRefresh = model.RefreshViaActivationWS(list);
                // Every item's audit is logged whether the refresh succeeded or failed. On
                // failure, the shared error is copied to each item first.
                if (String.IsNullOrEmpty(errorMessageFromBackgroundRefresh))
                {
                    // Android - Changing from a RemoveActivation to and LogAudit for cleaner code. 
                    foreach (RefreshInfo refreshInfo in list)
                    {
                        refreshInfo.LogAudit();
                    }
                }
                else
                {
                    foreach (RefreshInfo refreshInfo in list)
                    {
                        refreshInfo.RehostInfo.Error = errorMessageFromBackgroundRefresh;
                        refreshInfo.LogAudit();
                    }
                }
            }
        }

        /// <summary>
        /// Add list to the data file to be exported
        /// </summary>
        public void OnWriteDataFile(RefreshList list)
        {
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath,dataFileName));
            transporter.Read();
            foreach (RefreshInfo info in list)
            {
                transporter.RefreshList.Add(info);
            }
            transporter.Write();
        }

        /// <summary>
        /// Returns a reference to the refresh result list to the caller.
        /// </summary>
        /// <returns></returns>
        public RefreshList OnGetRefreshResults()
        {
            return refreshResultList;
        }

        /// <summary>
        /// Exchange refresh responses with local refresh items.  Responses in transport file will update receipts.
        /// </summary>
        /// <returns>True if no hard errors, false if refresh canceled.  Throws exception if hard error.</returns>
        public bool OnImportRefreshUpdatesFromTransportFile(IWin32Window parentForm)
        {
            bool continueOperation = true;

            UpdateResults = new List<UpdateResult>();

            while (true)
            {
                try
                {
                    TransportFile transporter = new TransportFile(fileSpec);
                    transporter.Read();

                    List<ContainerUpdate> containerUpdates = new List<ContainerUpdate>(transporter.ContainerUpdates);
                    if (0 >= containerUpdates.Count)
                    {
                        throw new TransportFileException(string.Format(Strings.ErrorNoUpdatesInTransportFile, fileSpec));
                    }

                    RehostList rehostList = new RehostList();
                    foreach (ContainerUpdate containerUpdate in containerUpdates)
                    {
                        if (containerUpdate.BindingTypeCodemeter())
                        {
                            BindingInfo updateTargetBinding = containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant());
                            if (null != updateTargetBinding)
                            {
                                foreach (ContainerUpdateDetail fulfillment in containerUpdate.Details)
                                {
                                    // Rehost entries are built only for updates whose binding is
                                    // keyed to this computer's upper-case host name.
                                    RehostCm rehostInfo = new RehostCm(fulfillment.SerialNumber, updateTargetBinding, fulfillment.ProductName, fulfillment.Quantity, fulfillment.Quantity, fulfillment.Expiration.ToString(), fulfillment.Version, fulfillment.ProductVersion, fulfillment.SedbId, fulfillment.RehostSedbIds, fulfillment.ActivationSedbId, updateTargetBinding.ComputerName, transporter, false);
                                    rehostList.Add(rehostInfo);
                                    containerUpdate.AddRehostInfo(rehostInfo);

                                }
                            }
                        }
                        else
                        {
                            BindingInfo updateTargetBinding = containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant());
                            if (null != updateTargetBinding)
                            {
                                foreach (ContainerUpdateDetail fulfillment in containerUpdate.Details)
                                {
                                    RehostFnp rehostInfo = new RehostFnp(fulfillment.SerialNumber, updateTargetBinding, fulfillment.ProductName, fulfillment.Quantity, fulfillment.Quantity, fulfillment.Expiration.ToString(), fulfillment.Version, fulfillment.ProductVersion, fulfillment.SedbId, fulfillment.RehostSedbIds, fulfillment.ActivationSedbId, updateTargetBinding.ComputerName, transporter, false);
                                    rehostList.Add(rehostInfo);
                                    containerUpdate.AddRehostInfo(rehostInfo);

                                }
                            }
                        }
                    }

                    // Update incoming bindings to make them work - files copied to a central machine (cm server or flexnet hub)
                    // to make them exportable, then updated here.
                    bool activationsUpdated = false;
                    foreach (ContainerUpdate update in containerUpdates)
                    {
                        string error = null;

                        // Actually update the activations on the local computer.
                        bool updateTypeCM = BindingInfo.IsCodeMeterBindingByTypeCodeString(update.BindingTypeString);
                        bool updateTypeFlex = BindingInfo.IsFlexBindingByTypeCodeString(update.BindingTypeString);

                        if (updateTypeCM)
                        {
                            error = model.ImportCmLicenseUpdate(update.Data);
                            
                            // For a CodeMeter update that replaced a FlexNet binding, the old
                            // FlexNet activation files are deleted.
                            if (!String.IsNullOrEmpty(update.OldBindingIdBeforeTechChange))
                            {
                                foreach (ContainerUpdateDetail detail in update.Details)
                                {
                                    (new RehostFnp(detail.SerialNumber, update.OldBindingIdBeforeTechChange, "", 0, 0, "", "", "", "", false)).DeleteFromActivationFiles(model.RehostPath());
                                }
                            }

                            foreach (ContainerUpdateDetail detail in update.Details)
                            {
                                UpdateResult updateResult = new UpdateResult(update.GetBinding(Dns.GetHostName().ToUpperInvariant()).Description, detail.SerialNumber, detail.ProductName, detail.ProductVersion, detail.Quantity, error);
                                UpdateResults.Add(updateResult);
                            }
                        }
                        else if (updateTypeFlex)
                        { 
                            var rehostFile = update.Details.FirstOrDefault();
                            if (null == rehostFile)
                            {
                                throw new TransportFileException(string.Format(Strings.ErrorNoUpdatesInTransportFile, fileSpec));
                            }
                            // The match is on serial number and sedb ids. If nothing matches,
                            // rehostInfo is null and the next line throws.
                            var rehostInfo = rehostList.ToList().FirstOrDefault(r => (r.SerialNumber == rehostFile.SerialNumber) && (r.RehostSebIds.Equals(rehostFile.RehostSedbIds)));

                            rehostInfo.DeleteFromActivationFiles(model.RehostPath());
                            error = rehostInfo.Error;

                            if (string.IsNullOrEmpty(error))
                            {
                                error = model.WriteActivationFile(update.FileName, update.Data);
                            }
                            UpdateResult updateResult = new UpdateResult(update.GetBinding(Dns.GetHostName().ToUpperInvariant()).TechSpecificHostID, rehostInfo.SerialNumber, rehostInfo.ProductName, rehostInfo.ProductVersion, rehostInfo.Quantity, error);
                            UpdateResults.Add(updateResult);
                        }

                        if (error == null)
                        {
                            string displayStringForSource = "n/a";
                            if (updateTypeCM)
                            {
                                displayStringForSource = update.GetBinding(Dns.GetHostName().ToUpperInvariant()).Description; 
                            } else if (updateTypeFlex)
                            {
                                displayStringForSource = update.GetBinding(Dns.GetHostName().ToUpperInvariant()).TechSpecificHostID;
                            
                            }

                            ReceiptInfo receipt = new ReceiptInfo(displayStringForSource, update.Details);

                            // Remove container update as soon as it is done so if an exception is thrown retry possible.

                            localBindingCache = model.GetBindings();
                            BindingInfo foundBinding = BindingCollection.Find(localBindingCache.CodeMeterEnumerator, b => (b.HostID.ToUpperInvariant() == update.BindingId.ToUpperInvariant()) && (b.BindingTypeString.ToLower() == update.BindingTypeString.ToLower()));
                            if (null == foundBinding)
                                foundBinding = BindingCollection.Find(localBindingCache.FlexNetEnumeratorWithEthernet, b => b.HostID.ToUpperInvariant() == update.BindingId.ToUpperInvariant());

                            if (foundBinding != null)
                            {
                                // An update is removed from the file only when its binding is now
                                // present locally, so a later retry resumes with the updates that
                                // remain.
                                transporter.RemoveUpdate(update.BindingId);
                                activationsUpdated = true;
                            }
                        }
                    }

                    // Write transport file with imported binding.  Imported bindings aren't removed at this point - the
                    // user must pull down the activations and give those back to the service provider (as updated device-specific activations)
                    // before those can be deleted.  In the FlexNet case, they share the same directory so we don't even need to
                    // tell them to move anything - its all done at this point.  Do not have to worry about sedbIds over time because
                    // the update file when created includes the box's sedb id as of the time it was generated.
                    // But do clean out the update they just gave us with a Transporter.Write()...
                    if (activationsUpdated)
                    {
                        transporter.Write();
                    }
                }
                catch (TransportFileException ex)
                {
                    if (DialogResult.Retry != MessageBox.Show(parentForm, ex.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        continueOperation = false;
                        break;
                    }

                    continue;
                }

                break;
            }

            return continueOperation;
        }

        /// <summary>
        /// Write the rehost results (responses) back out to the transport file
        /// </summary>
        /// <returns>true if operation was successful, false if transport not successful (user says cancel or some other transport issue)</returns>
        public bool OnUpdateRehostDataInTransportFile(IWin32Window parentForm)
        {
            bool continueOperation = true;

            while (true)
            {
                try
                {
                    TransportFile transporter = new TransportFile(this.fileSpec);
                    transporter.Read();
                    foreach (RehostInfo rehostInfo in rehostResultList)
                    {
                        rehostInfo.GenerateRehostCode();
                        transporter.Add(rehostInfo);
                    }
                    transporter.Write();
                }
                catch (TransportFileException ex)
                {
                    if (DialogResult.Retry != MessageBox.Show(parentForm, ex.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        continueOperation = false;
                        break;
                    }

                    //Let the user fix it and try again
                    continue;
                }

                break;
            }

            return continueOperation;
        }

        public void OnSetRehostConnectionType(ConnectionType connectionType)
        {
            rehostConnectionType = connectionType;
        }

        public ConnectionType OnGetRehostConnectionType()
        {
            return rehostConnectionType;
        }

        public RehostList OnGetRehostList()
        {
            return model.GetRehostList();
        }

        public RehostResult OnRehost(IWin32Window parentForm, RehostList rehostList)
        {
            errorMessageFromBackgroundRehost = null;
            rehostResultList = rehostList;

            // With internet on this computer the web service is called directly. With internet
            // elsewhere the requests are written to the transport file. With no internet, entries
            // already deleted are skipped.
            switch (rehostConnectionType)
            {
                case ConnectionType.InternetOnThisComputer:
                    DoRehostRequest(rehostList);
                    
                    if (!String.IsNullOrEmpty(errorMessageFromBackgroundRehost))
                    {
                        return new RehostResult(RehostResultCode.FailButContinue, errorMessageFromBackgroundRehost);
                    }
                    break;
                
                case ConnectionType.InternetOnAnotherComputer:
                    if (!OnUpdateRehostDataInTransportFile(parentForm))
                    {
                        return new RehostResult(RehostResultCode.FailAndRetry);
                    }
                    break;
                
                case ConnectionType.NoInternet:
                    // Skip the activations which have already been deleted - 1.1 doesn't want us to delete on export anymore.
                    RehostList filteredRehostList = new RehostList();
                    foreach (var rehostInfo in rehostList)
                    {
                        if (!rehostInfo.IsDeleted)
                            filteredRehostList.Add(rehostInfo);
                    }
                    DoRehostRequest(filteredRehostList);
                    break;
            }

            return new RehostResult(RehostResultCode.Success);
        }

        public RehostResult OnRehostReceipts(IWin32Window parentForm, IList<RehostReceipt> rehostReceipts)
        {
            errorMessageFromBackgroundRehostReceipt = null;
            rehostReceiptResults = rehostReceipts;

            switch (rehostConnectionType)
            {
                case ConnectionType.InternetOnThisComputer:
                    DoRehostReceiptDeletion(rehostReceipts);
                    if (!string.IsNullOrEmpty(errorMessageFromBackgroundRehostReceipt))
                    {
                        return new RehostResult(RehostResultCode.FailButContinue, errorMessageFromBackgroundRehostReceipt);
                    }
                    break;

                default:
                    return new RehostResult(RehostResultCode.FailButContinue);
            }

            return new RehostResult(RehostResultCode.Success);
        }

        public RehostData OnImportRehostData(IWin32Window parentForm, String fileSpec)
        {
            TransportFile transporter = null;

            while (true)
            {
                try
                {
                    transporter = new TransportFile(fileSpec);
                    transporter.Read();
                }
                catch (TransportFileException ex)
                {
                    if (DialogResult.Cancel == MessageBox.Show(parentForm, ex.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        return null;
                    }

                    continue;
                }

                break;
            }

            model.AdjustUsedQuantiesForFNP(transporter.RehostList);

            return new RehostData(transporter.RehostList, transporter.Receipts, transporter.Bindings, transporter);
        }

        /// <summary>
        /// Returns true if any transport file updates are found.
        /// </summary>
        /// <param name="cuType">typically ContainerUpdateType.REHOST_TRANSFER or ContainerUpdateType.SOFTWARE_UPDATE</param>
        /// <returns>true if any transport files are known to contain the code we are looking for</returns>
        public Boolean OnUpdatesExist(ContainerUpdateType cuType)
        {
            // Look at all removable drives to find the matching transport file
            IEnumerable<DriveInfoPlus> removables = DriveInfoPlus.GetRemovableDrives();
            foreach (DriveInfoPlus driveInfo in removables)
            {
                string fileSpec = Path.Combine(driveInfo.RootDirectory.ToString(), Strings.DefaultTransportFileName);
                if (DoesTransportFileContainUpdates(fileSpec, cuType))
                {
                    return true;
                }
            }

            String path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Strings.DefaultTransportFileName);
            return DoesTransportFileContainUpdates(path, cuType);
        }

        public bool DoesTransportFileContainUpdates(string fileSpec, ContainerUpdateType cuType)
        {
            if (File.Exists(fileSpec))
            {
                if (string.IsNullOrEmpty(TransportFile.ValidateTransportFileAccess(fileSpec)))
                {
                    var transporter = new TransportFile(fileSpec);
                    if (transporter != null)
                    {
                        try
                        {
                            transporter.Read();
                        }
                        catch (TransportFileException)
                        {
                            // A file that is not a transport file holds no updates for this computer.
                            return false;
                        }

                        // Some transport files contain - activations to give to us, csf/reload to give to us.

                        // Find updates will add activations.
                        foreach (var update in transporter.ContainerUpdates)
                        {
                            if (update.ContainerUpdateType == cuType)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        
            return false;
        }
        
        public List<UpdateResult> UpdateResults { get; private set; }

        /// <summary>
        /// Exchange refresh responses with local refresh items.  Responses in transport file will update receipts.
        /// </summary>
        /// <returns>True if no hard errors, false if refresh canceled.  Throws exception if hard error.</returns>
        public bool OnImportUpdatesFromTransportFile(IWin32Window parentForm)
        {
            bool continueOperation = true;

            UpdateResults = new List<UpdateResult>();

            while (true)
            {
                try
                {
                    TransportFile transporter = new TransportFile(fileSpec);
                    transporter.Read();

                    List<ContainerUpdate> containerUpdates = new List<ContainerUpdate>(transporter.ContainerUpdates);
                    if (0 >= containerUpdates.Count)
                    {
                        throw new TransportFileException(string.Format(Strings.ErrorNoUpdatesInTransportFile, fileSpec));
                    }

                    RehostList rehostList = new RehostList();
                    foreach (ContainerUpdate containerUpdate in containerUpdates)
                    {
                        if (containerUpdate.BindingTypeCodemeter())
                        {
                            BindingInfo updateTargetBinding = containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant());
                            if (null != updateTargetBinding)
                            {
                                foreach (ContainerUpdateDetail fulfillment in containerUpdate.Details)
                                {
                                    RehostCm rehostInfo = new RehostCm(fulfillment.SerialNumber, updateTargetBinding,
                                                                       fulfillment.ProductName, fulfillment.Quantity,
                                                                       fulfillment.Quantity,
                                                                       fulfillment.Expiration.ToString(),
                                                                       fulfillment.Version, fulfillment.ProductVersion,
                                                                       fulfillment.SedbId, fulfillment.RehostSedbIds,
                                                                       fulfillment.ActivationSedbId,
                                                                       updateTargetBinding.ComputerName, transporter,
                                                                       false);
                                    rehostList.Add(rehostInfo);
                                    containerUpdate.AddRehostInfo(rehostInfo);
                                }
                            }
                        }
                        else
                        {
                            BindingInfo updateTargetBinding = containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant());
                            if (null != updateTargetBinding)
                            {
                                foreach (ContainerUpdateDetail fulfillment in containerUpdate.Details)
                                {
                                    RehostFnp rehostInfo = new RehostFnp(fulfillment.SerialNumber,
                                                                         updateTargetBinding,
                                                                         fulfillment.ProductName, fulfillment.Quantity,
                                                                         fulfillment.Quantity,
                                                                         fulfillment.Expiration.ToString(),
                                                                         fulfillment.Version, fulfillment.ProductVersion,
                                                                         fulfillment.SedbId, fulfillment.RehostSedbIds,
                                                                         fulfillment.ActivationSedbId,
                                                                         updateTargetBinding.ComputerName, transporter,
                                                                         false);
                                    rehostList.Add(rehostInfo);
                                    containerUpdate.AddRehostInfo(rehostInfo);
                                }
                            }
                        }
                    }

                    // Nothing is changed locally until the user confirms the rehost dialog.
                    // Cancelling returns false and leaves the transport file untouched.
                    Form confirmRehost = new View.DialogConfirmRehost(rehostList, rehostConnectionType == ConnectionType.InternetOnThisComputer ? Strings.RehostGenericLabel : (Strings.RehostGenericLabel + "\n\n" + Strings.RehostWrittingToTransportFilePhase2));   //-FR 365711
                    if (DialogResult.OK != confirmRehost.ShowDialog(parentForm))
                    {
                        return false;
                    }

                    // Update incoming bindings to make them work - files copied to a central machine (cm server or flexnet hub)
                    // to make them exportable, then updated here.
                    bool activationsUpdated = false;
                    foreach (ContainerUpdate update in containerUpdates)
                    {
                        // Differentiate between cm and flex activations.
                        String error = null;

                        // Actually update the activations on the local computer.
                        bool updateTypeCM = BindingInfo.IsCodeMeterBindingByTypeCodeString(update.BindingTypeString);
                        bool updateTypeFlex = BindingInfo.IsFlexBindingByTypeCodeString(update.BindingTypeString);
                        if (updateTypeCM)
                        {
                            error = model.ImportCmLicenseUpdate(update.Data);

                            foreach (ContainerUpdateDetail detail in update.Details)
                            {
                                UpdateResult updateResult = new UpdateResult(
                                    update.GetBinding(Dns.GetHostName().ToUpperInvariant()).Description, 
                                    detail.SerialNumber, 
                                    detail.ProductName, 
                                    detail.ProductVersion, 
                                    detail.Quantity, error);

                                UpdateResults.Add(updateResult);
                            }
                        }
                        else if (updateTypeFlex)
                        {
                            var rehostFile = update.Details.FirstOrDefault();
                            if (null == rehostFile)
                            {
                                throw new TransportFileException(string.Format(Strings.ErrorNoUpdatesInTransportFile, fileSpec));
                            }
                            var rehostInfo = rehostList.ToList().FirstOrDefault(r => (r.SerialNumber == rehostFile.SerialNumber) && (r.RehostSebIds.Equals(rehostFile.RehostSedbIds)));

                            rehostInfo.DeleteFromActivationFiles(model.RehostPath());
                            error = rehostInfo.Error;

                            if (string.IsNullOrEmpty(error))
                            {
                                error = model.WriteActivationFile(update.FileName, update.Data);
                            }

                            UpdateResult updateResult = new UpdateResult(update.GetBinding(Dns.GetHostName().ToUpperInvariant()).TechSpecificHostID, rehostInfo.SerialNumber, rehostInfo.ProductName, rehostInfo.ProductVersion, rehostInfo.Quantity, error);
                            UpdateResults.Add(updateResult);
                        }

                        if (error == null)
                        {
                            string displayStringForSource = "n/a";
                            if (updateTypeCM)
                            {
                                displayStringForSource = update.GetBinding(Dns.GetHostName().ToUpperInvariant()).Description;
                            }
                            else if (updateTypeFlex)
                            {
                                displayStringForSource = update.GetBinding(Dns.GetHostName().ToUpperInvariant()).TechSpecificHostID;

                            }
                            ReceiptInfo receipt = new ReceiptInfo(displayStringForSource, update.Details);

                            // Remove container update as soon as it is done so if an exception is thrown retry possible.

                            localBindingCache = model.GetBindings();
                            BindingInfo foundBinding = BindingCollection.Find(localBindingCache.CodeMeterEnumerator, b => (b.HostID.ToUpperInvariant() == update.BindingId.ToUpperInvariant()) && (b.BindingTypeString.ToLower() == update.BindingTypeString.ToLower()));
                            if (null == foundBinding)
                                foundBinding = BindingCollection.Find(localBindingCache.FlexNetEnumeratorWithEthernet, b => b.HostID.ToUpperInvariant() == update.BindingId.ToUpperInvariant());

                            if (foundBinding != null)
                            {
                                // The receipt is added to the file before the update is removed,
                                // so the other computer can confirm the rehost.
                                transporter.Add(receipt, foundBinding);
                                transporter.RemoveUpdate(update.BindingId);
                                activationsUpdated = true;
                            }

                            // Android - Logging IAV to Audits.
                            foreach (var rehostInfo in update.RehostInfos())
                            {
                                rehostInfo.LogAuditSuccess();
                            }
                        }
                    }

                    // Write transport file with imported binding.  Imported bindings aren't removed at this point - the
                    // user must pull down the activations and give those back to the service provider before those can be deleted.
                    if (activationsUpdated)
                    {  
                        transporter.Write();
                    }
                }
                catch (TransportFileException ex)
                {
                    if (DialogResult.Retry != MessageBox.Show(parentForm, ex.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        continueOperation = false;
                        break;
                    }

                    continue;
                }

                break;
            }

            return continueOperation;
        }

        public void OnResetRehost()
        {
            rehostResultList = null;
            rehostReceiptResults = null;
        }

        public RehostList OnGetRehostResults()
        {
            return rehostResultList;
        }

        public IEnumerable<RehostReceipt> OnGetRehostReceiptResults()
        {
            return rehostReceiptResults;
        }

        public String OnGetTransportFile()
        {
            if (String.IsNullOrEmpty(fileSpec))
            {
                fileSpec = Path.Combine(GetDefaultDataFileLocation(), Strings.DefaultTransportFileName);
            }

            return fileSpec;
        }

        public void OnSetTransportFile(String fileSpec)
        {
            this.fileSpec = fileSpec;
        }

        private void RehostRequestBackgroundTask(RehostList list)
        {
            view.ProgressFormWaitForLoad();

            try
            {
                if (ConnectionType.InternetOnThisComputer == rehostConnectionType)
                {
                    RehostWithInternet(list);
                }
                else
                {
                    RehostWithoutInternet(list);
                }
            }
            finally
            {
                view.ProgressFormClose();
            }
        }

        private void RehostReceiptsDeletionBackgroundTask(IList<RehostReceipt> receipts)
        {
            view.ProgressFormWaitForLoad();

            try
            {
                if (ConnectionType.InternetOnThisComputer == rehostConnectionType)
                {
                    RehostReceiptsWithInternet(receipts);
                }
            }
            finally
            {
                view.ProgressFormClose();
            }
        }

        private void RehostWithInternet(RehostList list)
        {
            foreach (RehostInfo rehostInfo in list)
            {
                rehostInfo.GenerateRehostCode();
            }

            // Ticket #95 - We are getting errors from the WS 200 because mulitple threads are using the same request?
            errorMessageFromBackgroundRehost = model.RehostViaActivationWS(list);
            if (string.IsNullOrEmpty(errorMessageFromBackgroundRehost))
            {
                foreach (RehostInfo rehostInfo in list)
                {
                    if (String.IsNullOrEmpty(rehostInfo.Error))
                    {
                        // Android - Changing from a RemoveActivation to and LogAudit for cleaner code. 
                        try
                        {
                            rehostInfo.LogAuditSuccess();
                        }
                        catch (Exception exc)
                        {
                            Tracer.TraceVerbose(exc.Message);
                        }

                        if (rehostInfo.IsCodeMeter)
                        {
                            // After a successful CodeMeter rehost, other activations with the same
                            // serial number are renewed.
                            var matchingSerialNumbers = model.GetCMActivationsForThisSN(rehostInfo.SerialNumber);
                            if (matchingSerialNumbers.Count > 0)
                                model.RefreshViaActivationWS(matchingSerialNumbers);
                        }
                    }
                }
            }
        }

        private void RehostReceiptsWithInternet(IList<RehostReceipt> rehostReceipts)
        {
            errorMessageFromBackgroundRehostReceipt = model.RehostReceiptViaActivationWS(rehostReceipts);
        }

        private void RehostWithoutInternet(RehostList list)
        {
            List<String> activationsPath = model.RehostPath();
            int countRehostsDone = 1;

            foreach (RehostInfo rehostInfo in list)
            {
                String detailedProgress = String.Format(Strings.RehostSummary, rehostInfo.ProductName, rehostInfo.SerialNumber, rehostInfo.HostID);

                try
                {
                    // The counter starts at 1, so the first item already shows 1/n and the last
                    // shows 100.
                    int percentThrough = (countRehostsDone * 100) / list.Count;
                    countRehostsDone++;
                    view.ProgressFormReportProgress(detailedProgress, percentThrough);

                    // A cancel applies only to FlexNet items; other items are still deleted.
                    if (view.ProgressFormUserCanceled && rehostInfo.IsFlexNet)
                    {
                        rehostInfo.UserCancel();
                        view.ProgressFormAddResult(detailedProgress + ": " + rehostInfo.Error);
                    }
                    else
                    {
                        rehostInfo.DeleteFromActivationFiles(activationsPath);
                        if (String.IsNullOrEmpty(rehostInfo.Error))
                        {
                            rehostInfo.GenerateRehostCode();

                            // Android - Changing from a remove call to using an Activation because it 
                            // provides clearner use of the API vs a call specific to Rehost.
                            rehostInfo.LogAuditSuccess();
                        }
                    }
                }
                catch (Exception ex)
                {
                    view.ProgressFormAddResult(detailedProgress + ": " + ex.Message);
                    Tracer.TraceVerbose(ex.Message);
                }
            }
        }

 
        private void DoRehostRequest(RehostList list)
        {
            if (list.Count < 1)
            {
                return;
            }

            // This is an indeterminate progress dialog to funnel any results from the REST interface.
            if (ConnectionType.InternetOnThisComputer == rehostConnectionType)
            {
                view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceRehostStatus);
            }
            else
            {
                view.ProgressFormCreate(Strings.RehostDeletionProgress);
            }

            // Async off the work
            Action<RehostList> callback = new Action<RehostList>(RehostRequestBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(list, null, null);

            // Run modal while we're getting it done.
            view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you ight leak something.
            callback.EndInvoke(callbackResult);
        }

        /// <summary>
        /// Delete the rehost receipts in a background task while a progress dialog is shown.
        /// </summary>
        /// <param name="rehostReceipts"></param>
        private void DoRehostReceiptDeletion(IList<RehostReceipt> rehostReceipts)
        {
            if (rehostReceipts.Count < 1)
            {
                return;
            }

            // This is an indeterminate progress dialog to funnel any results from the REST interface.
            if (ConnectionType.InternetOnThisComputer == rehostConnectionType)
            {
                view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceRehostStatus);
            }
            else
            {
                view.ProgressFormCreate(Strings.RehostDeletionProgress);
            }

            // Async off the work
            Action<IList<RehostReceipt>> callback = new Action<IList<RehostReceipt>>(RehostReceiptsDeletionBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(rehostReceipts, null, null);

            // Run modal while we're getting it done.
            view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you ight leak something.
            callback.EndInvoke(callbackResult);
        }
        #endregion

        #region Return Page

        /// <summary>
        /// The user has reqested features be returned.  Return arg features list.
        /// </summary>
        /// <param name="features"></param>
        public void OnFeatureReturnRequested(List<FeatureInfo> features)
        {
            DoReturns(features);

            // Update currently borrowed feature list
            OnFeatureRefreshRequested();
        }

        /// <summary>
        /// Return FeatureInfo objects successfully requested to be returned from the model.
        /// Do not modify returned list.
        /// </summary>
        /// <returns>List of successful returns</returns>
        public List<FeatureInfo> OnGetSuccessfulReturns()
        {
            return successfulReturns;
        }

        private void ReturnBackgroundTask(List<FeatureInfo> features)
        {
            // Create a quick lookup of ready to return features
            featuresBeingReturned.Clear();
            returnListException = null;
            returnListCompleted.Reset();

            foreach (FeatureInfo feature in features)
            {
                featuresBeingReturned.Add(feature);
            }
            successfulReturns = new List<FeatureInfo>();

            view.ProgressFormWaitForLoad();

            try
            {
                // Initialize details for the return update progress
                bool cancelPending = false;
                startedReturns = 0;
                completedReturns = 0;

                // Kick the model to go do the returning.
                pendingReturnInitialCount = features.Count;
                model.ReturnListAsync(features);

                // Wait for events to inform us it's finished.  Continue to inform the UI controls
                // on our process status (or allow them to request a cancel).
                //
                // This implementation will handle both the cancel or the list being completed.
                // Cancel is slightly more complicated - first forward the cancel request
                // to the model, and update local state on the which tasks must be completed.
                // We still wait for a list completed event, but a timeout can allow the
                // UI to continue and inform the user the cancel requests (and all outstanding
                // tasks) have been abandoned.
                while (!returnListCompleted.WaitOne(200))
                {
                    // Pass exception to UI and exit if we get an exception from the model
                    lock (returnListExceptionLock)
                    {
                        if (returnListException != null)
                            break;
                    }

                    // Done if returnCount >= feature count
                    lock (returnCountLock)
                    {
                        if (completedReturns >= features.Count)
                            break;
                    }

                    // Cancel report status, forward cancel request on the first cancel and only the first.
                    if (view.ProgressFormUserCanceled && !cancelPending)
                    {
                        model.ReturnListAsyncCancel();
                        cancelPending = true;
                    }
                } // while (! returnListCompleted.WaitOne(200))

                view.ProgressFormReportProgress(Strings.ProgressOperationCompleting, 100);

                returnListCompleted.WaitOne(60000);

                lock (returnListExceptionLock)
                {
                    if (returnListException != null)
                        throw returnListException;
                }
            }
            catch (Exception ex)
            {
                view.ProgressFormAddResult(ex.Message);
                Tracer.TraceVerbose(ex.Message);
            }
            finally
            {
                view.ProgressFormClose();
                featuresBeingReturned.Clear();   // Clean up...
            }
        }

        /// <summary>
        /// Handler for the ReturnListCompleted which is called once the background worker is done.
        /// Save a reference to any error so the return can be canceled, and let return finished so that
        /// the return canceled can happen immediately rather than timeout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReturnListCompleted(Object sender, ReturnEventArgs e)
        {
            lock (returnListExceptionLock)
            {
                returnListException = e.Error;
            }

            returnListCompleted.Set();
        }

        /// <summary>
        /// Calculate a percent through the feature returns completed and report it.
        /// </summary>
        /// <param name="format">Format, including a {0} term, of a string.  Use {0} to represent where the featurename goes</param>
        /// <param name="featureName">Current featurename to be plugged into the {0} term</param>
        private void ReportReturnProgress(String format, String featureName)
        {
            int percentThrough;

            lock (returnCountLock)
            {
                // Same 50/50 weighting as the borrow progress. With 2 returns, one started and one
                // completed gives (1+1)*50/2 = 50.
                percentThrough = (startedReturns + completedReturns) * 50 / pendingReturnInitialCount;
            }

            String statusString = String.Format(format, featureName);
            view.ProgressFormReportProgress(statusString, percentThrough);
        }

        /// <summary>
        /// Update return count for each return started and update the progress bar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReturnStarted(Object sender, ReturnEventArgs e)
        {
            lock (returnCountLock)
            {
                startedReturns++;
            }

            ReportReturnProgress(Strings.ReturnProgressDetail, e.FeatureName);
        }

        private void OnReturnCompleted(Object sender, ReturnEventArgs e)
        {
            lock (returnCountLock)
            {
                completedReturns++;
            }

            // Update error counts and status results.
            if (null != e.Error)
            {
                ReportReturnProgress(Strings.ReturnProgressCompletedWithError, e.FeatureName);
                view.ProgressFormAddResult(e.FeatureName + ": " + e.Error.Message);
            }
            else if (e.Cancelled)
            {
                // The return is finished, but not successfully.  Inform the progress bar.
                lock (returnCountLock)
                {
                    // A cancelled return is counted as started here so that its share of the bar
                    // is still filled.
                    startedReturns++;
                }

                ReportReturnProgress(Strings.ReturnProgressCancelled, e.FeatureName);
            }
            else
            {
                // If no error, return, find FeatureInfo object in the list we sent down.
                FeatureInfo feature = null;

                // No lambda b/c of underlying technology and user context checks.
                foreach (var item in featuresBeingReturned)
                {
                    // UnderlyingTechnology like type checks, case insensitive name
                    if ((item.UnderlyingTechnology == e.UnderlyingTechnology) && (item.FeatureName.ToLower() == e.FeatureName.ToLower()))
                    {
                        if (item.UnderlyingTechnology == FeatureInfo.Technology.Cm)
                        {
                            // Need to check user context
                            if (item.BorrowContext == BorrowContext.UserContext != e.IsUserContext)
                                continue;       // not found
                            else
                            {
                                feature = item;
                                break;
                            }
                        }
                        else
                        {
                            // Need to check source, selectedDestination, and end time.
                            FeatureInfoCm cmItem = item as FeatureInfoCm;
                            if ((cmItem != null) && cmItem.Source == e.Source && cmItem.SelectedDestination == e.Destination && cmItem.BorrowEndTime == e.BorrowExpiration)
                            {
                                // Found it!
                                feature = item;
                                break;
                            }
                        }
                    }
                }

                // If we don't find the FeatureInfo object it's going to fail but via another path.
                // pass the error to the Progress bar with the name of the item we just returned..
                if (null != feature)
                    successfulReturns.Add(feature);
                 
                ReportReturnProgress(Strings.ReturnProgressCompletedSuccessfully, e.FeatureName);
            }
        }

        /// <summary>
        /// List of features in return parameter are returned
        /// </summary>
        /// <param name="borrows"></param>
        private void DoReturns(List<FeatureInfo> borrows)
        {
            // Return immediately if there are no features to return.
            if (borrows.Count < 1)
            {
                return;
            }

            this.view.ProgressFormCreate(Strings.ReturnProgress);

            // Async off the work
            Action<List<FeatureInfo>> callback = new Action<List<FeatureInfo>>(ReturnBackgroundTask);
            IAsyncResult callbackResult = callback.BeginInvoke(borrows, null, null);

            // Run modal while we're getting it done.
            this.view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you might leak something.
            callback.EndInvoke(callbackResult);
        }

        public string OnCreateReturnByFileContext(List<FeatureInfoCm> featuresToReturn)
        {
            // Only handle returning of one feature.
            if (featuresToReturn.Count <= 0 || featuresToReturn.Count > 1)
                return Strings.ReturnByFileInvalidFeatureCount;
            
            FeatureInfoCm featureToReturn = featuresToReturn[0];
            
            if (featureToReturn == null)
                return Strings.BorrowByFileInvalidFeature;
            
            byte[] returnUpdateData = model.CreateReturnContext(featureToReturn);
            if (returnUpdateData == null)
                return Strings.ReturnByFileInvalidContext;

            try
            {
                TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
                transporter.Read();

                // The context is filed under the borrow destination's host and names this
                // computer. A second update, filed under this computer, records the source.
                ContainerUpdate containerUpdate = new ContainerUpdate(
                    featureToReturn.SelectedDestination.HostID,
                    featureToReturn.SelectedDestination.BindingTypeString,
                    featureToReturn.SelectedDestination.Name, //This is actually the key from binding
                    featureToReturn.SelectedDestination.UnformattedDescription, // this is the display name
                    ContainerUpdateType.BORROW_RETURN
                    );

                containerUpdate.ReturnContextData = returnUpdateData;
                containerUpdate.BorrowDestinationComputerName = Dns.GetHostName().ToUpperInvariant();
                containerUpdate.AddDetail(featureToReturn.SerialNumber, featureToReturn.ProductName, featureToReturn.Version, featureToReturn.ProductVersion, 0, null, 0, 1, null);
                transporter.Add(featureToReturn.SelectedDestination.HostID, containerUpdate);

                ContainerUpdate countUpdate = new ContainerUpdate(
                    featureToReturn.Source.HostID,
                    featureToReturn.Source.BindingTypeString,
                    featureToReturn.Source.Name,
                    featureToReturn.Source.UnformattedDescription,
                    ContainerUpdateType.BORROW_RETURN
                    );

                countUpdate.BorrowSourceComputerName = featureToReturn.SelectedDestination.HostID;  // TFS #2420
                countUpdate.AddDetail(featureToReturn.SerialNumber, featureToReturn.ProductName, featureToReturn.Version, featureToReturn.ProductVersion, 0, null, 0, 1, null);
                transporter.Add(Dns.GetHostName().ToUpperInvariant(), countUpdate);

                transporter.Write();

            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return null;
        }

        public String OnImportContextAndCreateUpdate()
        {
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            transporter.Read();

            ContainerUpdate contextUpdate = GetContainerWithDestinationContext(transporter);

            // "contextUpdate != null" asserts that this container contains the context and has not had an update
            // downloaded from the web yet.
            if (contextUpdate == null || contextUpdate.ReturnContextData == null)
                return Strings.ReturnByFileInvalidContextData;

            try
            {
                BindingInfo destinationContainer = contextUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant());
                ContainerUpdateDetail cud = contextUpdate.Details.FirstOrDefault();
                FeatureInfoCm foundItem = FindFeature(destinationContainer, cud, true);
                if (foundItem == null)
                    return Strings.BorrowByFileInvalidFeatureData;


                byte[] updateData = model.GetReturnUpdate(foundItem, contextUpdate.ReturnContextData);
                if (updateData == null)
                    return Strings.InvalidReturnUpdateData;

                string returnDestinationComputerName = contextUpdate.BorrowDestinationComputerName;

                if (foundItem.Source == null)
                {
                    return Strings.InvalidReturnUpdateData;
                }
                
                // Previous entries for the source host are removed before the new count update is
                // added.
                transporter.RemoveComputer(foundItem.Source.HostID);

                ContainerUpdate destinationContainerUpdate = GetDestinationContainerByComputerName(transporter, returnDestinationComputerName);

  
                ContainerUpdate countContainerUpdate = new ContainerUpdate(
                    foundItem.Source.HostID,
                    foundItem.Source.BindingTypeString,
                    foundItem.Source.Name,
                    foundItem.Source.UnformattedDescription,
                    ContainerUpdateType.BORROW_RETURN
                    );
                countContainerUpdate.BorrowDestinationComputerName = returnDestinationComputerName;
                countContainerUpdate.AddDetail(foundItem.SerialNumber, foundItem.ProductName, foundItem.Version, foundItem.ProductVersion, 0, null, 0, 1, null);
                transporter.Add(Dns.GetHostName().ToUpperInvariant(), countContainerUpdate);


                // This throws if there is no destination update, and the catch returns the
                // message.
                destinationContainerUpdate.ReturnData = updateData;
                destinationContainerUpdate.BorrowSourceComputerName = Dns.GetHostName().ToUpperInvariant();
                transporter.Write();

            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return null;
        }

        public String OnImportReturnUpdateAndCreateReceipt()
        {
            string errorMessage = "";

            // Load it
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            transporter.Read();

            ContainerUpdate containerUpdate = GetDestinationContainer(transporter);

            // "containerUpdate != null" asserts that this container has just been borrowed
            if (containerUpdate == null || containerUpdate.ReturnData == null)
                return Strings.ReturnByFileInvalidUpdate;

            errorMessage = model.ImportCmLicenseTransferUpdate(containerUpdate.ReturnData);

            if (String.IsNullOrEmpty(errorMessage))
            {
                // Remove the update data as we won't be needing them anymore.
                containerUpdate.ClearReturnData();

                // Call API on model to create the receipt which will have the data to return found.
                try
                {
                    // The feature is first looked up by destination and must still be borrowed.
                    // Otherwise the lookup falls back to matching by source.
                    FeatureInfoCm foundItem = FindFeature(containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant()), containerUpdate.Details.FirstOrDefault(), false);
                    if ((foundItem == null) || (!foundItem.IsBorrowed))
                    {
                        foundItem = FindFeature(containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant()), containerUpdate.Details.FirstOrDefault(), true);
                    }

                    if (foundItem == null)
                        return Strings.BorrowByFileInvalidFeatureData;

                    byte[] receiptData = model.CreateReturnReceipt(foundItem);

                    var receiptUpdates = transporter.GetContainerUpdates(containerUpdate.BorrowSourceComputerName);
                    if (receiptUpdates.Any())
                    {
                        // Attach it to the container update as a transport receipt
                        if (receiptUpdates[0].BorrowDestinationComputerName != null)
                        {
                            receiptUpdates[0].ReturnReceipt = receiptData;
                        }
                        else if (2 == receiptUpdates.Count && receiptUpdates[1].BorrowDestinationComputerName != null)
                        {
                            // If multiple ids are in here, we might have to do the search as above.
                            receiptUpdates[1].ReturnReceipt = receiptData;
                        }
                        transporter.Write();
                    }
                    else
                    {
                        errorMessage = Strings.ReturnByFileInvalidReceipt;
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }

            return errorMessage;
        }

        public String OnImportReturnReceipt()
        {
            string errorMessage = "";

            // Load it
            TransportFile transporter = new TransportFile(Path.Combine(dataFilePath, dataFileName));
            transporter.Read();

            ContainerUpdate containerUpdate = GetSourceContainer(transporter);

            // "containerUpdate != null" asserts that cotnainter contains a return receipt and has not had an update
            // downloaded from the web yet.
            if (containerUpdate == null || containerUpdate.ReturnReceipt == null)
                return Strings.ReturnByFileInvalidReceipt;

            try
            {
                FeatureInfoCm foundItem = FindFeature(containerUpdate.GetBinding(Dns.GetHostName().ToUpperInvariant()), containerUpdate.Details.FirstOrDefault(), true);

                if (foundItem == null)
                    return Strings.BorrowByFileInvalidFeatureData;

                errorMessage = model.ImportBorrowReceipt(foundItem, containerUpdate.ReturnReceipt);
                if (String.IsNullOrEmpty(errorMessage))
                {
                    // Don't touch the local bits here since we are on the containter the context was requested on...
                    // The update data got consumed on a different computer.
                    // Don't need to delete the binding, since the update data was actually copied to the source
                    // location when it went through the import transaction.  We don't need the return receipt there,
                    // so delete out the return receipt when we come to this side of the transaction.

                    transporter.RemoveComputer(Dns.GetHostName().ToUpperInvariant());
                    transporter.RemoveComputer(containerUpdate.BorrowDestinationComputerName);
                    transporter.Write();
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }

            return errorMessage;
        }

        public bool DoReturnByFileContextsExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            ContainerUpdate containerUpdate = GetContainerWithDestinationContext(transporter);

            return (null != containerUpdate) && (null != containerUpdate.ReturnContextData);
        }

        public bool DoReturnByFileUpdatesExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            ContainerUpdate containerUpdate = GetDestinationContainer(transporter);

            return (null != containerUpdate) && (null != containerUpdate.ReturnData);
        }

        public bool DoReturnByFileReceiptsExist()
        {
            TransportFile transporter = ReadTransportFile(false);

            ContainerUpdate containerUpdate = GetSourceContainer(transporter);

            return (null != containerUpdate) && (null != containerUpdate.ReturnReceipt);
        }

        private ContainerUpdate GetContainerWithDestinationContext(TransportFile transporter)
        {
            ContainerUpdate source = null;

            if (transporter != null)
            {
                // This is fail fast logic - if there are multiple container containing return contexts
                // return the first, if the first destination (index 0) does not contain a return context - we'll look at the
                // second container update (index 1) in the list.  If it doesn't contain a return context either this logic
                // fails.
                var containerUpdates = transporter.GetContainerUpdateByIndex(0);
                if ((1 == containerUpdates.Count) && (containerUpdates[0].ReturnContextData != null))
                {
                    source = containerUpdates[0];
                }
                else if ((2 == containerUpdates.Count) && (containerUpdates[1].ReturnContextData != null))
                {
                    source = containerUpdates[1];
                }
                else
                {
                    containerUpdates = transporter.GetContainerUpdateByIndex(1);
                    if ((1 == containerUpdates.Count) && (containerUpdates[0].ReturnContextData != null))
                    {
                        source = containerUpdates[0];
                    }
                    else if ((2 == containerUpdates.Count) && (containerUpdates[1].ReturnContextData != null))
                    {
                        source = containerUpdates[1];
                    }
                }
            }

            return source;
        }
        #endregion

        #region Manage Server Page

        private void OnClientSearchPathChanged(Object sender, EventArgs e)
        {
            NotificationEventArgs eventArgs = new NotificationEventArgs();
            eventArgs["SearchPath"] = model.GetSearchPathCopy();
            NotificationCenter.PostNotification(this, "SearchPathDidChange", eventArgs);
        }

        public PathList SearchPath
        {
            get
            {
                return model.GetSearchPathCopy();
            }
        }

        /// <summary>
        /// Update model and store in persistent registry store the searchpath provided
        /// </summary>
        /// <param name="searchPath">PathList of PathElements to be searched for activations</param>
        public void SaveSearchPath(PathList searchPath)
        {
            model.WriteSearchPath(searchPath);
        }

        /// <summary>
        /// Move the actual files to the local folder - search and destroy all folders that are now unused.
        /// </summary>
        public void OnMergeLocalPathsToDefault()
        {
            serverPathElementsToKeep = new Set<string>(new string[] { model.LocalActivationFolder });

            // Step 1 - get in the local only elements and move the files
            List<String> localOnlyElements = new List<string>();
            PathList workingPath = SearchPath;
            foreach (PathElement element in workingPath)
            {
                if (element is PathElementLocal)
                {
                    localOnlyElements.Add(element.Text);
                }
            }

            List<String> allFilesToCopy = new List<string>();
            foreach (String destination in localOnlyElements)
            {
                // Don't touch the destination we are going to keep anyway OR the one that isn't there anymore.
                if (!PathElementLocal.IsLocalDefaultPath(destination))
                {
                    foreach (String file in model.GetFnpActivationFilesAtPath(destination))
                    {
                        allFilesToCopy.Add(Path.Combine(destination, file));
                    }
                }
            }

            // Async off the work
            if (allFilesToCopy.Count > 0)
            {
                view.ProgressFormCreate(Strings.CopyingActivationFiles);
                FileCopyBackgroundTaskDelegate callback = new FileCopyBackgroundTaskDelegate(FileCopyBackgroundTask);
                IAsyncResult callbackResult = callback.BeginInvoke(allFilesToCopy, null, null);
                view.ProgressFormShowModal();
                callback.EndInvoke(callbackResult);
            }


            // Step 2 - remove the ones that aren't unused any more
            // ignore any source paths that didn't have activation files on them - leave those unaffected
            foreach (String sourcePath in localOnlyElements)
            {
                bool keepThisSourcePath = false;

                // Check if source is the preferred source for local bindings (since user
                // had just the one local path for files, don't take away any other options
                // to recover the activation files later - he just moved them away from local
                // use...)  Bug 1064.
                foreach (String keeper in serverPathElementsToKeep)
                {
                    if (PathElementLocal.IsEquivalentDestination(sourcePath, keeper))
                    {
                        keepThisSourcePath = true;
                        break;
                    }
                }

                if (!keepThisSourcePath)
                {
                    PathElement element = workingPath.Find(e => e.EquivalentDestination(sourcePath));
                    workingPath.Remove(element);
                }
            }

            // Write the changes to the registry to persist them.  It might not be good to just do this
            // even if there isn't an error.
            SaveSearchPath(workingPath);
        }

        /// <summary>
        /// See if any of our source destinations made it, only keep those that we could
        /// not successfully move the files from.
        /// </summary>
        private void FileCopyBackgroundTask(List<String> sourceFiles)
        {
            bool userCanceled = false;

            view.ProgressFormWaitForLoad();

            try
            {
                int fileCopyCount = 0;

                foreach (string sourceFilePath in sourceFiles)
                {
                    if (userCanceled)
                    {
                        // Keep the rest
                        serverPathElementsToKeep.Add(Path.GetDirectoryName(sourceFilePath));
                    }
                    else
                    {
                        view.ProgressFormReportProgress(String.Format(Strings.Copying, sourceFilePath), (fileCopyCount * 100) / sourceFiles.Count);
                        fileCopyCount++;

                        try
                        {
                            model.CopyActivationFile(Path.GetFileName(sourceFilePath), Path.GetDirectoryName(sourceFilePath), model.LocalActivationFolder);
                        }
                        catch (Exception ex)
                        {
                            view.ProgressFormAddResult(ex.Message);
                            serverPathElementsToKeep.Add(Path.GetDirectoryName(sourceFilePath));
                        }

                        if (view.ProgressFormUserCanceled)
                        {
                            view.ProgressFormAddResult(Strings.CopyCanceledByUser);
                            userCanceled = true;
                        }
                    }
                }
            }
            finally
            {
                view.ProgressFormClose();
            }
        }

        public void RequestServerStatusUpdate(String serverName)
        {
            model.UpdateServerStatusAsync(serverName);
        }

        /// <summary>
        /// Handler for UpdateServerStatusCompleted event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs (expected to be ServerStatusEventArgs)</param>
        private void OnUpdateServerStatusCompleted(Object sender, EventArgs e)
        {
            ServerStatusEventArgs serverStatusArgs = e as ServerStatusEventArgs;

            if (null == serverStatusArgs)
                return;

            NotificationEventArgs eventArgs = new NotificationEventArgs();
            eventArgs["ServerName"] = serverStatusArgs.ServerName;
            eventArgs["Status"] = serverStatusArgs.Status;
            NotificationCenter.PostNotification(this, "ServerStatusUpdate", eventArgs);
        }

        #region Admin Tab

        /// <summary>
        /// Delegate used as a container for the callback for validation of search path.
        /// </summary>
        private delegate List<List<int>> ValidateDuplicatesInSearchPathDelegate(PathList workingPath);

        /// <summary>
        /// Async callback via the gui to validate the search path for duplicate activation source names/paths.
        /// </summary>
        /// <param name="workingPath"></param>
        /// <returns></returns>
        public List<List<int>> OnValidateSearchPathForDuplicates(PathList workingPath)
        {
            view.ProgressFormIndeterminateCreate(Strings.ValidatingForDuplicateSearchPaths, Strings.ValidatingForDuplicateSearchPathsStatus);

            // Async off the work
            ValidateDuplicatesInSearchPathDelegate callback = new ValidateDuplicatesInSearchPathDelegate(ValidateForDuplicatesTask);
            IAsyncResult callbackResult = callback.BeginInvoke(workingPath, null, null);

            // Run modal while we're getting it done.
            view.ProgressFormShowModal();

            // Docs suggest you must call EndInvoke or you ight leak something.
            callback.EndInvoke(callbackResult);

            return duplicatesFound;
        }

        private List<List<int>> ValidateForDuplicatesTask(PathList workingPath)
        {
            view.ProgressFormWaitForLoad();

            WorkingPathList duplicateValidatable = new WorkingPathList(workingPath);

            duplicatesFound.Clear();

            // Every row is checked against the whole list, so each duplicate group is reported
            // once per member.
            foreach (PathElement pathElement in duplicateValidatable)
            {
                List<int> linesMatching = ValidateRowForDuplicates(pathElement, duplicateValidatable);
                // A match count of 1 is the row itself.
                if (1 < linesMatching.Count)
                {
                    duplicatesFound.Add(linesMatching);
                }
            }

            view.ProgressFormClose();

            return duplicatesFound;
        }

        /// <summary>
        /// Validate that a given PathElement in a PathList is only present once in the PathList (e.g - not duplicated)
        /// </summary>
        /// <param name="pathToCheck">Path to find in the path list</param>
        /// <param name="pathList">Path list to search for pathToCheck (note: will be searched using PathElement.EquivalentDestination semantics)</param>
        /// <returns></returns>
        public List<int> ValidateRowForDuplicates(PathElement pathToCheck, PathList pathList)
        {
            List<int> linesMatching = new List<int>();

            if (null != pathToCheck && null != pathList)
            {
                int currentIndex = 0;
                foreach (PathElement pathElement in pathList)
                {
                    if (pathElement.EquivalentDestination(pathToCheck))
                    {
                        linesMatching.Add(currentIndex);
                    }
                    currentIndex++;
                }
            }
            return linesMatching;
        }

        /// <summary>
        /// Start CodeMeter Admin
        /// </summary>
        public void OnCMWebAdmin()
        {
            int port = Singleton<AppPreference>.SharedInstance.CMNetworkPort;
            try
            {
                Process.Start("http://localhost:" + port + "/container.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.WebsiteErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Get Status of the FNP Server - real.
        /// </summary>
        /// <returns></returns>
        public ServerStatus OnFNPServerGetStatus()
        {
            return model.GetFNPServerStatus();
        }

        /// <summary>
        /// Get Status of the CM Server - real.
        /// </summary>
        /// <returns></returns>
        public ServerStatus OnCMServerGetStatus()
        {
            return model.GetCMServerStatus();
        }

        /// <summary>
        /// Execute a restart code meter server command via model
        /// </summary>
        public void RestartCodeMeter(bool? serveOnLan = null)
        {
            model.ServerRestartCodeMeterAsync(serveOnLan);
        }


        public void OnServerStartRequested()
        {
            model.ServerStartAsync();
        }

        public void OnServerRefreshRequested(bool bRunAsServer, bool bRestartCMServer)
        {
            model.ServerRefreshAsync(bRunAsServer, bRestartCMServer);
        }

        public void OnSetFavorCM(bool favorCM)
        {
            model.SetFavorCM(favorCM);
        }

        #endregion 

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Service locator for the model which exposes its interface
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(IToolModel model)
        {
            if (null == model)
            {
                throw new NullReferenceException("Attempt to create Presenter with null Model object.");
            }

            // Method calls
            this.model = model;

            // Listen for the hardware changed event - both can be sent simultaneously or close to it,
            // handler should ensure only one update occurs to the model/view at a time.
            model.RefreshFeatureListBegin += OnRefreshFeatureListBegin;
            model.RefreshFeatureListProgressChanged += OnRefreshFeatureListChanged;
            model.RefreshFeatureListCompleted += OnRefreshFeatureListCompleted;
            model.RefreshBorrowListCompleted += OnRefreshBorrowListCompleted;
            model.SearchPathChanged += OnClientSearchPathChanged;
            model.UpdateServerStatusCompleted += OnUpdateServerStatusCompleted;
            model.BorrowStarted += OnBorrowStarted;
            model.BorrowCompleted += OnBorrowCompleted;
            model.BorrowListCompleted += OnBorrowListCompleted;
            model.ReturnStarted += OnReturnStarted;
            model.ReturnCompleted += OnReturnCompleted;
            model.ReturnListCompleted += OnReturnListCompleted;
            model.DongleChanged += OnDongleChanged;
        }

        /// <summary>
        /// Source of views we will care about
        /// </summary>
        /// <param name="view"></param>
        public void SetView(IView view)
        {
            if (null == view)
            {
                throw new NullReferenceException("Attempt to create Presenter with null View object.");
            }

            this.view = view;
            featureListOnBorrowPage = new ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder>(view.ListBorrow, FeatureInfo.SortOrder.PID);
            featureListOnReturnPage = new ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder>(view.ListReturn, FeatureInfo.SortOrder.PID);
            featureListOnFindAvailablePage = new ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder>(view.ListFindActivations, FeatureInfo.SortOrder.PID);
        }

        /// <summary>
        /// Handle a button press or other UI event that results in a navigation request.
        /// </summary>
        /// <param name="pageID">PageID to be visited</param>
        public void OnNavigationRequest(PageID pageID)
        {
            view.NavigateToPage(pageID);
        }

        #region Get Activation Page

        /// <summary>
        /// Retrieve the folder name that contains license files on the local machine.
        /// </summary>
        public String LocalActivationFolder
        {
            get
            {
                return model.LocalActivationFolder;
            }
        }

        public String FTACoreVersion
        {
            get { return model.FTACoreVersion; }
        }

        public String FTABoostVersion
        {
            get { return model.FTABoostVersion; }
        }
        
        public String FLEXnetVersion
        {
            get { return model.FLEXnetVersion; }
        }
        
        public String CMVersion
        {
            get { return model.CMVersion; }
        }

        /// <summary>
        /// Start the crossover browse to launch explorer into the license server folder.
        /// </summary>
        public void OnBrowseActivationDirectory(IWin32Window parentForm)
        {
            String folder = LocalActivationFolder;
            OnBrowseDirectory(parentForm, folder);
        }

        public void OnBrowseDirectory(IWin32Window parentForm, String folder)
        {
            LaunchProcess(parentForm, "Explorer.exe", folder, null);
        }

        private void EditTextFile(IWin32Window parentForm, String fileSpec)
        {
            String file = Path.GetFileName(fileSpec);
            String folder = Path.GetDirectoryName(fileSpec);

            LaunchProcess(parentForm, Notepad, folder, file);
        }

        public void OnEditTextFile(IWin32Window parentForm, String relativeFolder, String file)
        {
            String folder = LocalActivationFolder;

            if (!String.IsNullOrEmpty(relativeFolder))
            {
                folder = Path.Combine(LocalActivationFolder, relativeFolder);
            }

            LaunchProcess(parentForm, Notepad, folder, file);
        }

        public void OnEditLogFile(IWin32Window parentForm)
        {
            EditTextFile(parentForm, model.LogFile);
        }


        public void OnViewDiagnostics(IWin32Window parentForm)
        {
            const string pc6432 = "CommonProgramFiles(x86)";
            var programFilePath = Environment.GetEnvironmentVariable(pc6432);
            // On a 32-bit system this variable is absent, so the common program files folder is
            // used instead.
            if (programFilePath == null)
            {
                programFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            }

            var viewerPath = Path.Combine(programFilePath, "Fenlevio\\FTDiagViewer.exe");
            
            // Check if the file exists, if not show an error
            if (!File.Exists(viewerPath))
            {
                var text = String.Format(Strings.CantFindDiagnosticsViewer, viewerPath);
                MessageBox.Show(parentForm, text, Strings.CaptionCantFindDiagnosticsViewer, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            try
            {
                var viewerProcess = new Process() { StartInfo = { FileName = viewerPath } };
                viewerProcess.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(parentForm, ex.Message, Strings.CaptionCantLaunchDiagnosticsViewer, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void LaunchProcess(IWin32Window parentForm, String executable, String folderArg, String fileArg)
        {
            if (!Directory.Exists(folderArg))
            {
                MessageBox.Show(parentForm, Strings.CantFindFolder, Strings.CaptionCantBrowse, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            String commandCompletePathToLaunch;

            if (String.IsNullOrEmpty(fileArg))
            {
                commandCompletePathToLaunch = folderArg;
            }
            else
            {
                commandCompletePathToLaunch = Path.Combine(folderArg, fileArg);
            }

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = executable;
                process.StartInfo.Arguments = commandCompletePathToLaunch;
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(parentForm, ex.Message, Strings.CaptionCantBrowse, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region Misc Support

        public bool IsWSAvailable()
        {
            return model.IsWSAvailable();
        }

        /// <summary>
        /// This wrapper will not throw an exception if there is an error - just return null if the file cannot be found
        /// (and errorOnNotFound is false), or it cannot be read.
        /// </summary>
        /// <param name="errorOnNotFound">If TransportFile doesn't exist, try to read it anyway or return null</param>
        /// <returns>TransportFile object or null if doesn't exist, and errorOnNotFound is false.</returns>
        private TransportFile ReadTransportFile(bool errorOnNotFound)
        {
            try
            {
                String fileSpec = Path.Combine(dataFilePath, dataFileName);
                // When errorOnNotFound is true, a missing file is still read. Any failure,
                // including that one, yields null.
                if (errorOnNotFound || File.Exists(fileSpec))
                {
                    TransportFile transporter = new TransportFile(fileSpec);
                    transporter.Read();

                    return transporter;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        private FeatureInfoCm FindFeature(BindingInfo binding, ContainerUpdateDetail cud, bool bSource)
        {
            List<FeatureInfo> existingActivations = OnGetFeatureListOnFindAvailablePage().GetItems();
            FeatureInfoCm foundFeatureInfo = null;

            foreach (FeatureInfo feature in existingActivations)
            {
                FeatureInfoCm cmFeature = feature as FeatureInfoCm;
                if (cmFeature != null)
                {
                    // Filter on destination, serial number, and product version (no version?) - use the
                    // first one we find in the list.  It should die cleanly if we check for this
                    // too early, but we know all the lists are created and ready at this point.
                    bool bindingMatch = bSource ? (cmFeature.Source != null && cmFeature.Source.IsDuplicateOf(binding)) : (cmFeature.SelectedDestination != null && cmFeature.SelectedDestination.IsDuplicateOf(binding));
                    // SerialNumber and ProductVersion must be non-null on CodeMeter features, and
                    // cud must be non-null, or this throws.
                    bool serialMatch = cmFeature.SerialNumber.Equals(cud.SerialNumber);
                    bool versionMatch = cmFeature.ProductVersion.Equals(cud.ProductVersion);

                    if (bindingMatch && serialMatch && versionMatch)
                    {
                        foundFeatureInfo = cmFeature;
                        break;
                    }
                }
            }
            return foundFeatureInfo;
        }

        public List<FeatureInfoCm> OnGetBorrowableFeatures()
        {
            List<FeatureInfoCm> borrowableFeatures = new List<FeatureInfoCm>();
            foreach (FeatureInfo feature in OnGetFeatureListOnFindAvailablePage().GetItems())
            {
                FeatureInfoCm cmFeature = feature as FeatureInfoCm;
                if (cmFeature != null)
                {
                    // Only CodeMeter features with a positive borrow term that are within their
                    // start and end dates are listed.
                    if ((feature.MaxBorrowHours > 0u) && (feature.IsBetweenStartAndEndDates))
                        borrowableFeatures.Add(cmFeature);
                }
            }
            return borrowableFeatures;
        }

        #endregion

        #endregion

        #endregion Services
    }
}
