/*
 * Implements the model over FlexNet Publisher and the CodeMeter runtime. The constructor wires the
 * folders, the preference and search-path files, the log and the CodeMeter runtime, and must run
 * before AppPreference or the search path is used. Feature listing, borrowing, returning and
 * server status run on thread-pool workers and report through events. Listing and server status
 * post their events to the caller's synchronization context through Raise, while borrow and return
 * raise theirs on the worker thread. Bindings are built once under bindingLock and cached until a
 * container change or ResetBindingCache clears them, and callers always get a copy. The refreshing
 * flag, swapped with Interlocked, allows only one feature listing at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Stubs;
using TorvaZa.SolviTo.FTACommon;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// The model: this computer's activations (FlexNet activation files and CodeMeter containers),
    /// its bindings, the licence servers of the search path, and the activation web service.
    /// </summary>
    public partial class ToolModel : IToolModel
    {
        #region Fields

        /// <summary>
        /// Holds the preferences, search path, log and CodeMeter container list.
        /// </summary>
        private readonly string dataFolder;
        private readonly FlexNetPublisher flexNet = new FlexNetPublisher();
        private readonly CodeMeterRuntime codeMeter;
        /// <summary>
        /// Null when no service address was given; CallService and IsWSAvailable test for that.
        /// </summary>
        private readonly ActivationService webService;
        /// <summary>
        /// Guards bindingCache against a build and a reset running at the same time.
        /// </summary>
        private readonly object bindingLock = new object();
        /// <summary>
        /// Built lazily by GetBindings; null means it must be rebuilt on the next call.
        /// </summary>
        private BindingCollection bindingCache;
        /// <summary>
        /// 1 while a feature listing runs, 0 otherwise; changed only through Interlocked.Exchange.
        /// </summary>
        private int refreshing;
        /// <summary>
        /// Volatile, so a cancel set on another thread is seen by the worker loop before its next
        /// feature.
        /// </summary>
        private volatile bool borrowCancel;
        private volatile bool returnCancel;

        #endregion

        /// <summary>
        /// Creates the model over its folders.
        /// </summary>
        /// <param name="dataFolder">Preferences, search path, log and the CodeMeter container list</param>
        /// <param name="activationFolder">This computer's FlexNet activation files</param>
        /// <param name="helpDirectory">The help pages</param>
        /// <param name="activationServiceAddress">Address of the activation web service; null when none is configured</param>
        public ToolModel(string dataFolder, string activationFolder, string helpDirectory, string activationServiceAddress)
        {
            this.dataFolder = dataFolder;
            // Both folders are created if missing, so the later reads and writes find them.
            Directory.CreateDirectory(dataFolder);
            Directory.CreateDirectory(activationFolder);

            LocalActivationFolder = activationFolder;
            HelpDirectory = helpDirectory;
            LogFile = Path.Combine(dataFolder, "FTAManager.log");

            // These are static, process-wide settings, so each model built points them at its own
            // folders.
            PathElementLocal.Default = activationFolder;
            // Must be set before CMNetworkPort is read below; until then every preference reads as
            // its default.
            AppPreference.FileName = Path.Combine(dataFolder, "preferences.txt");
            SearchPathStore.FileName = Path.Combine(dataFolder, "searchpath.txt");
            Tracer.LogFile = LogFile;

            codeMeter = new CodeMeterRuntime(Path.Combine(dataFolder, "CodeMeterContainers.xml"));
            // The WebAdmin port comes from the preferences, 22352 by default.
            codeMeter.WebAdminPort = AppPreference.SharedInstance.CMNetworkPort;
            // A container change clears the binding cache and raises DongleChanged.
            codeMeter.ContainersChanged += OnContainersChanged;

            // A null or blank address leaves webService null, so every web service request returns
            // the no-service text.
            if (!String.IsNullOrWhiteSpace(activationServiceAddress))
                webService = new ActivationService(activationServiceAddress);
        }

        #region Events

        public event ProgressChangedEventHandler RefreshFeatureListBegin;
        public event EventHandler<FeatureEventArgs> RefreshFeatureListProgressChanged;
        public event EventHandler<RefreshFeatureListCompletedEventArgs> RefreshFeatureListCompleted;
        public event ProgressChangedEventHandler RefreshBorrowListCompleted;
        public event EventHandler SearchPathChanged;
        public event EventHandler UpdateServerStatusCompleted;
        public event EventHandler DongleChanged;
        public event EventHandler<BorrowEventArgs> BorrowStarted;
        public event EventHandler<BorrowEventArgs> BorrowCompleted;
        public event EventHandler<BorrowEventArgs> BorrowListCompleted;
        public event EventHandler<ReturnEventArgs> ReturnStarted;
        public event EventHandler<ReturnEventArgs> ReturnCompleted;
        public event EventHandler<ReturnEventArgs> ReturnListCompleted;

        #endregion

        #region Folders and versions

        public string LocalActivationFolder { get; private set; }
        public string HelpDirectory { get; private set; }
        public string LogFile { get; private set; }

        public string FTACoreVersion
        {
            // The version of the executing assembly, which is the core library itself.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>The core's service layer ships with the core, at its version.</summary>
        public string FTABoostVersion
        {
            get { return FTACoreVersion; }
        }

        public string FLEXnetVersion
        {
            get { return flexNet.Version; }
        }

        public string CMVersion
        {
            get { return codeMeter.Version; }
        }

        /// <summary>
        /// The folders of this computer's FlexNet activations: the activation folder and the
        /// other local folders of the search path.
        /// </summary>
        public List<string> RehostPath()
        {
            return RehostPath(false);
        }

        /// <param name="tickedOnly">True for only the ticked local folders of the search path, which Find searches</param>
        private List<string> RehostPath(bool tickedOnly)
        {
            // The activation folder always comes first, even when the search path does not list
            // it.
            List<string> folders = new List<string> { LocalActivationFolder };
            // With tickedOnly false every local element counts; with true only the Selected ones
            // do.
            foreach (PathElementLocal element in GetSearchPathCopy().OfType<PathElementLocal>().Where(e => e.Selected || !tickedOnly))
            {
                // A folder equivalent to one already listed is skipped, so no folder is read
                // twice.
                if (!folders.Any(f => PathElementLocal.IsEquivalentDestination(f, element.Text)))
                    folders.Add(element.Text);
            }
            return folders;
        }

        #endregion

        #region Features

        /// <summary>
        /// Starts listing the features. Events arrive on the caller's synchronization context
        /// (the UI thread) when it has one. Returns false while a listing is still running.
        /// </summary>
        public bool RefreshFeatureListAsync()
        {
            // Sets the flag and reads its old value in one atomic step; a second call while it is
            // 1 returns false at once.
            if (0 != Interlocked.Exchange(ref refreshing, 1))
                return false;

            // Captured on the calling thread before the work moves to the pool, so the events can
            // be posted back to it.
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    Raise(context, () => RefreshFeatureListBegin?.Invoke(this, new ProgressChangedEventArgs(0, null)));

                    // Only ticked server elements are asked.
                    List<string> servers = GetSearchPathCopy().OfType<PathElementServer>().Where(e => e.Selected).Select(e => e.Text).ToList();
                    // Local and CodeMeter are the two extra steps. With 2 servers there are 4
                    // steps, reporting 25, 50 and 75, then a fixed 100.
                    int steps = servers.Count + 2;
                    int step = 0;

                    List<FeatureInfo> local = ReadLocalFeatures();
                    // step is captured, so it is incremented when the raise actually runs, which
                    // is on the context's thread where there is one.
                    Raise(context, () => RefreshFeatureListProgressChanged?.Invoke(this, new FeatureEventArgs(local, ++step * 100 / steps)));

                    foreach (string server in servers)
                    {
                        // The servers serve this client no features; each still counts as a step.
                        List<FeatureInfo> served = flexNet.ServedFeatures(server).Select(name => ServedFeature(name, server)).ToList();
                        Raise(context, () => RefreshFeatureListProgressChanged?.Invoke(this, new FeatureEventArgs(served, ++step * 100 / steps)));
                    }

                    // CodeMeter features are read last and always reported as 100 percent.
                    List<FeatureInfo> codeMeterFeatures = ReadCodeMeterFeatures();
                    Raise(context, () => RefreshFeatureListProgressChanged?.Invoke(this, new FeatureEventArgs(codeMeterFeatures, 100)));
                }
                catch (Exception ex)
                {
                    // Any failure ends the listing early and is only logged; the finally block
                    // still delivers the completion events.
                    Tracer.TraceCritical("Feature list refresh failed: {0}", ex.Message);
                }
                finally
                {
                    Raise(context, () =>
                    {
                        // The flag is cleared inside the raised action, just before Completed;
                        // with a context, a new listing therefore cannot start until the
                        // completion has been delivered.
                        Interlocked.Exchange(ref refreshing, 0);
                        RefreshFeatureListCompleted?.Invoke(this, new RefreshFeatureListCompletedEventArgs());
                        // Borrow-list listeners are told at the same moment, at 100 percent.
                        RefreshBorrowListCompleted?.Invoke(this, new ProgressChangedEventArgs(100, null));
                    });
                }
            });
            return true;
        }

        public List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature)
        {
            return Uses(feature, false);
        }

        public List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature)
        {
            return Uses(feature, true);
        }

        public DateTime? GetBorrowStart(FeatureInfo feature)
        {
            return (null == feature) ? null : feature.BorrowStartTime;
        }

        /// <summary>
        /// The features of the activation files in the local folders that are for this computer.
        /// Uncounted ones are node-locked; counted ones would be served by the local licence
        /// service, which serves this client none.
        /// </summary>
        private List<FeatureInfo> ReadLocalFeatures()
        {
            IList<string> hostIds = flexNet.HostIds();
            List<FeatureInfo> features = new List<FeatureInfo>();
            // Only ticked local folders are read here, unlike the rehost list, which reads them
            // all.
            foreach (LicenseFile file in LicenseFile.ReadAll(RehostPath(true)))
            {
                // Every line bound to one of this computer's host IDs becomes its own feature.
                foreach (LicenseLine line in file.Lines.Where(l => l.IsBoundToAny(hostIds)))
                {
                    // Server is the folder holding the file. An uncounted line counts as one
                    // node-locked licence, while a counted one carries its count and is marked not
                    // served.
                    features.Add(new FeatureInfo
                    {
                        FeatureName = line.Name,
                        ProductName = line.ProductName,
                        ProductVersion = line.ProductVersion,
                        Version = line.Version,
                        SerialNumber = line.SerialNumber,
                        Server = Path.GetDirectoryName(file.Path),
                        UnderlyingTechnology = FeatureInfo.Technology.FlexNet,
                        BorrowContext = line.IsUncounted ? BorrowContext.NodeLocked : BorrowContext.BorrowFromServer,
                        IsNotServed = !line.IsUncounted,
                        IsLocal = true,
                        AvailableCount = line.IsUncounted ? 1u : (uint)line.Count,
                        MaxBorrowHours = line.MaxBorrowHours,
                        ExpiryDate = line.ExpiryDate,
                        StartDate = line.StartDate
                    });
                }
            }
            return features;
        }

        private static FeatureInfo ServedFeature(string name, string server)
        {
            // Only the name and server are known, so the name also serves as product name.
            return new FeatureInfo
            {
                FeatureName = name,
                ProductName = name,
                Server = server,
                UnderlyingTechnology = FeatureInfo.Technology.FlexNet,
                BorrowContext = BorrowContext.BorrowFromServer
            };
        }

        /// <summary>
        /// The licences in the CodeMeter containers.
        /// </summary>
        private List<FeatureInfo> ReadCodeMeterFeatures()
        {
            // Taken once from the binding cache, then used both to find each container's binding
            // and to offer borrow destinations.
            BindingCollection bindings = GetCMBindings();
            List<FeatureInfo> features = new List<FeatureInfo>();
            foreach (CmEntry container in codeMeter.Containers())
            {
                // Matches the container's serial against the bindings' HostID; when nothing
                // matches, source is null and Server falls back to the serial.
                BindingInfo source = BindingCollection.Find(bindings.CodeMeterEnumerator, b => b.HostID == container.Get("serial"));
                foreach (CmEntry license in container.Children)
                {
                    // Counts go through UInt, so a missing or malformed value becomes 0;
                    // BorrowedUseCount counts only use entries whose borrowed value is exactly
                    // "true".
                    FeatureInfoCm feature = new FeatureInfoCm
                    {
                        FeatureName = license.Get("feature"),
                        ProductName = license.Get("product"),
                        ProductVersion = license.Get("productVersion"),
                        Version = license.Get("version"),
                        SerialNumber = license.Get("serialNumber"),
                        Server = (null == source) ? container.Get("serial") : source.LocationIdentifier,
                        IsLocal = true,
                        Source = source,
                        AvailableCount = UInt("quantity", license),
                        TotalUseCount = UInt("inUse", license),
                        BorrowedUseCount = (uint)license.Children.Count(u => "true" == u.Get("borrowed")),
                        MaxBorrowHours = UInt("borrowHours", license),
                        ExpiryDate = FeatureInfo.ParseExpiry(license.Get("expiry")),
                        StartDate = FeatureInfo.ParseExpiry(license.Get("start")),
                        UnderrunCount = (int)UInt("underrun", license),
                        ParentFeatureName = license.Get("parent"),
                        BorrowContext = BorrowContext.BorrowFromServer
                    };

                    string borrowedFrom = license.Get("borrowedFrom");
                    // A non-empty borrowedFrom marks a licence that was borrowed into this
                    // container.
                    if (!String.IsNullOrEmpty(borrowedFrom))
                    {
                        // A borrowed licence: this container, which holds it, is its source, and
                        // the container it came from, and goes back to, its destination.
                        feature.BorrowContext = BorrowContext.User;
                        feature.SelectedDestination = BindingInfo.Create(BindingTypeCode.CodeMeter, borrowedFrom, null, null, null, null);
                        // Dates that do not parse become null.
                        feature.BorrowStartTime = Date(license.Get("borrowStart"));
                        feature.BorrowEndTime = Date(license.Get("borrowEnd"));
                    }
                    else
                    {
                        // The licence can be borrowed into the other containers, the first by default.
                        BindingCollection destinations = new BindingCollection();
                        // Bindings for which IsDuplicateOf(source) is true are left out of the
                        // destinations.
                        foreach (BindingInfo binding in bindings.CmByBindingEnumerator.Where(b => !b.IsDuplicateOf(source)))
                            destinations.Add(binding);
                        feature.TransferDestinations = destinations;
                        // With no other CodeMeter binding, SelectedDestination stays null.
                        feature.SelectedDestination = destinations.CodeMeterEnumerator.FirstOrDefault();
                    }
                    features.Add(feature);
                }
            }
            return features;
        }

        private List<ConcurrentFeatureDetail> Uses(FeatureInfo feature, bool borrowedOnly)
        {
            FeatureInfoCm cm = feature as FeatureInfoCm;
            // Features that are not CodeMeter features get an empty list.
            if (null == cm)
                return new List<ConcurrentFeatureDetail>();

            // Walks containers, then licences, then use entries. The container must match the
            // feature's source, and the licence its feature name and serial number. Each use
            // counts as at least 1 even when its quantity is 0 or missing, and a feature without a
            // source gives an empty list.
            return codeMeter.Containers()
                            .Where(c => null != cm.Source && c.Get("serial") == cm.Source.HostID)
                            .SelectMany(c => c.Children)
                            .Where(l => l.Get("feature") == cm.FeatureName && l.Get("serialNumber") == cm.SerialNumber)
                            .SelectMany(l => l.Children)
                            .Where(u => !borrowedOnly || "true" == u.Get("borrowed"))
                            .Select(u => new ConcurrentFeatureDetail(u.Get("user"), u.Get("computer"), (int)Math.Max(1u, UInt("quantity", u)), Date(u.Get("start")), Date(u.Get("end"))))
                            .ToList();
        }

        private static uint UInt(string name, CmEntry entry)
        {
            uint value;
            // NumberStyles.None accepts digits only, so "-1", " 5" or "1,000" all give 0, as does
            // a missing value.
            return UInt32.TryParse(entry.Get(name), NumberStyles.None, CultureInfo.InvariantCulture, out value) ? value : 0u;
        }

        private static DateTime? Date(string text)
        {
            DateTime value;
            // Text without a zone is taken as UTC and the result is UTC; missing or unparsable
            // text gives null.
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out value) ? value : (DateTime?)null;
        }

        /// <summary>
        /// Posts to the context, or runs at once where there is none.
        /// </summary>
        private static void Raise(SynchronizationContext context, Action raise)
        {
            // Without a context the event runs on the current worker thread; with one, Post queues
            // it and returns at once.
            if (null == context)
                raise();
            else
                context.Post(state => raise(), null);
        }

        #endregion

        #region Borrow and return

        /// <summary>
        /// Borrows the features, one by one, on a worker thread, raising BorrowStarted and
        /// BorrowCompleted for each and BorrowListCompleted at the end.
        /// </summary>
        public void BorrowListAsync(List<FeatureInfo> features, BorrowParameters borrowParameters)
        {
            // Cleared before queuing, so a cancel from an earlier run does not stop this one.
            borrowCancel = false;
            ThreadPool.QueueUserWorkItem(state =>
            {
                foreach (FeatureInfo feature in features)
                {
                    // After a cancel every remaining feature is still reported, flagged as
                    // canceled, so listeners see one Completed per feature.
                    if (borrowCancel)
                    {
                        BorrowCompleted?.Invoke(this, new BorrowEventArgs(feature, null, true));
                        continue;
                    }

                    // These events are raised on the pool thread, not posted to a context, so
                    // handlers that touch the UI must marshal themselves.
                    BorrowStarted?.Invoke(this, new BorrowEventArgs(feature, null, false));
                    Exception error = null;
                    try
                    {
                        FeatureInfoCm cm = feature as FeatureInfoCm;
                        // A CodeMeter licence is borrowed through its source container with no
                        // request data; any other feature is borrowed through FlexNet from its
                        // server for the chosen period.
                        if (null != cm)
                            codeMeter.Transfer("borrow", (null == cm.Source) ? null : cm.Source.HostID, null);
                        else
                            flexNet.Borrow(feature.FeatureName, feature.Version, feature.Server, borrowParameters.BorrowPeriod);
                    }
                    catch (Exception ex)
                    {
                        // Any failure is reported in BorrowCompleted and does not stop the list.
                        error = ex;
                    }
                    BorrowCompleted?.Invoke(this, new BorrowEventArgs(feature, error, false));
                }
                // The final event carries whether a cancel was seen, even one that arrived after
                // the last feature.
                BorrowListCompleted?.Invoke(this, new BorrowEventArgs(null, null, borrowCancel));
            });
        }

        public void BorrowListAsyncCancel()
        {
            borrowCancel = true;
        }

        /// <summary>
        /// Returns the borrowed features, as BorrowListAsync borrows.
        /// </summary>
        public void ReturnListAsync(List<FeatureInfo> features)
        {
            // Cleared before queuing, as for borrowing.
            returnCancel = false;
            ThreadPool.QueueUserWorkItem(state =>
            {
                foreach (FeatureInfo feature in features)
                {
                    // After a cancel, each remaining feature is reported as canceled without being
                    // returned.
                    if (returnCancel)
                    {
                        ReturnCompleted?.Invoke(this, new ReturnEventArgs(feature, null, true));
                        continue;
                    }

                    ReturnStarted?.Invoke(this, new ReturnEventArgs(feature, null, false));
                    Exception error = null;
                    try
                    {
                        FeatureInfoCm cm = feature as FeatureInfoCm;
                        // A CodeMeter licence is returned through its source container; any other
                        // feature goes back through FlexNet to its server.
                        if (null != cm)
                            codeMeter.Transfer("return", (null == cm.Source) ? null : cm.Source.HostID, null);
                        else
                            flexNet.Return(feature.FeatureName, feature.Server);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    ReturnCompleted?.Invoke(this, new ReturnEventArgs(feature, error, false));
                }
                // Reports whether a cancel was seen during the run.
                ReturnListCompleted?.Invoke(this, new ReturnEventArgs(null, null, returnCancel));
            });
        }

        public void ReturnListAsyncCancel()
        {
            returnCancel = true;
        }

        #endregion

        #region Bindings

        /// <summary>
        /// This computer's bindings: its FlexNet host IDs and its CodeMeter containers.
        /// </summary>
        public BindingCollection GetBindings()
        {
            lock (bindingLock)
            {
                // Built only when empty: this computer's FlexNet host IDs first, then the
                // container bindings in the order the runtime lists them.
                if (null == bindingCache)
                {
                    BindingCollection bindings = new BindingCollection();
                    // The upper-cased host name is the location of every binding.
                    string computer = Dns.GetHostName().ToUpperInvariant();
                    foreach (string hostId in flexNet.HostIds())
                        bindings.Add(BindingInfo.Create(BindingTypeCode.Local, hostId, null, CoreStrings.BindingDescrThisComputer, computer, null));
                    foreach (BindingInfo binding in ReadContainerBindings(computer))
                        bindings.Add(binding);
                    bindingCache = bindings;
                }

                // Callers get a fresh collection, so adding to or removing from it leaves the
                // cache unchanged; the BindingInfo objects themselves are shared.
                BindingCollection copy = new BindingCollection();
                foreach (BindingInfo binding in bindingCache.EverythingEnumerator)
                    copy.Add(binding);
                return copy;
            }
        }

        public BindingCollection GetCMBindings()
        {
            BindingCollection bindings = new BindingCollection();
            // Filters a copy from GetBindings, so it also builds the cache on first use.
            foreach (BindingInfo binding in GetBindings().CodeMeterEnumerator)
                bindings.Add(binding);
            return bindings;
        }

        public void ResetBindingCache()
        {
            lock (bindingLock)
            {
                // The next GetBindings rebuilds from the runtime.
                bindingCache = null;
            }
        }

        private IEnumerable<BindingInfo> ReadContainerBindings(string computer)
        {
            // An iterator, so containers are queried only when the caller enumerates, which in
            // GetBindings happens inside bindingLock.
            foreach (CmEntry container in codeMeter.Containers())
            {
                BindingTypeCode type;
                // An unknown type, or one that is not a CodeMeter binding type, falls back to the
                // universal CodeMeter type.
                if (!Enum.TryParse(container.Get("type"), true, out type) || !BindingInfo.IsCodeMeterBindingByTypeCodeString(type.ToString()))
                    type = BindingTypeCode.CodeMeter;

                string serial = container.Get("serial");
                // Each container's transfer request is fetched from the runtime as its binding is
                // built.
                BindingCmBase binding = (BindingCmBase)BindingInfo.Create(type, serial, container.Get("name"), container.Get("description"), computer,
                                                                          codeMeter.TransferRequest(serial));
                // A missing boxVersion reads as 0.0. Only a two-part "major.minor" text with
                // integer parts sets BoxInfo, so "3.1.2" or "x.1" leave it unset.
                string[] version = (container.Get("boxVersion") ?? "0.0").Split('.');
                int major, minor;
                if (2 == version.Length && Int32.TryParse(version[0], out major) && Int32.TryParse(version[1], out minor))
                    binding.BoxInfo = new BoxInfo(major, minor);
                yield return binding;

                // Every container is also reached by its universal binding.
                if (BindingTypeCode.CodeMeter != type)
                {
                    // The universal binding copies name, description, transfer request and box
                    // info, so each such container is listed twice.
                    BindingCmBase universal = (BindingCmBase)BindingInfo.Create(BindingTypeCode.CodeMeter, serial, binding.Name, binding.UnformattedDescription, computer,
                                                                                binding.LicenseTransferRequest);
                    universal.BoxInfo = binding.BoxInfo;
                    yield return universal;
                }
            }
        }

        private void OnContainersChanged(object sender, EventArgs e)
        {
            // The cache is cleared before DongleChanged, so handlers that read bindings see the
            // new containers.
            ResetBindingCache();
            DongleChanged?.Invoke(this, e);
        }

        #endregion

        #region Servers and settings

        public PathList GetSearchPathCopy()
        {
            // Reads through SearchPathStore on each call; nothing is cached here.
            return SearchPathStore.Read();
        }

        public void WriteSearchPath(PathList searchPath)
        {
            // Written first, then the local licence service is refreshed, then listeners are told,
            // so they see the saved path.
            SearchPathStore.Write(searchPath);
            flexNet.RefreshLocalService();
            SearchPathChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks a server of the search path for its status; UpdateServerStatusCompleted tells it.
        /// </summary>
        public void UpdateServerStatusAsync(string serverName)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                // Any state other than Running is reported as unresponsive.
                FlexNetServiceState state2 = flexNet.ServerState(serverName);
                ServerStatusEventArgs.StatusValue status = FlexNetServiceState.Running == state2
                    ? ServerStatusEventArgs.StatusValue.Ok
                    : ServerStatusEventArgs.StatusValue.fnpUnresponsive;
                // Posted to the caller's context when it had one, otherwise raised on the worker.
                Raise(context, () => UpdateServerStatusCompleted?.Invoke(this, new ServerStatusEventArgs(serverName, status)));
            });
        }

        public ServerStatus GetFNPServerStatus()
        {
            return FlexNetServiceState.Running == flexNet.LocalServiceState ? ServerStatus.Running : ServerStatus.Stopped;
        }

        public ServerStatus GetCMServerStatus()
        {
            // Always reported as running; the runtime is not asked.
            return ServerStatus.Running;
        }

        public void ServerStartAsync()
        {
            // Runs on the calling thread.
            flexNet.StartLocalService();
        }

        public void ServerRefreshAsync(bool runAsServer, bool restartCMServer)
        {
            // The preference is saved before the service refresh; the CodeMeter server is
            // restarted with the same choice only when restartCMServer is true.
            AppPreference.SharedInstance.RunCMNetworkServer = runAsServer;
            flexNet.RefreshLocalService();
            if (restartCMServer)
                codeMeter.RestartServer(runAsServer);
        }

        public void ServerRestartCodeMeterAsync(bool? serveOnLan)
        {
            // Null falls back to the saved preference.
            codeMeter.RestartServer(serveOnLan ?? AppPreference.SharedInstance.RunCMNetworkServer);
        }

        public void SetFavorCM(bool favorCM)
        {
            AppPreference.SharedInstance.FavorCM = favorCM;
        }

        public void ConfigureAutoRenewal(bool enabled)
        {
            AppPreference.SharedInstance.SetAutoRenewalEnabled(enabled);
        }

        public void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes)
        {
            AppPreference.SharedInstance.SetPeriodicAutoRenewalTime(periodicCheckRenewalInMinutes);
        }

        public void DeleteAutoRenewalNotifications()
        {
            AppPreference.SharedInstance.DeleteAutoRenewalNotifications();
        }

        #endregion
    }
}
