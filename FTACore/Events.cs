using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// State of a licence service (FlexNet or CodeMeter).
    /// </summary>
    public enum ServerStatus
    {
        Unknown,
        Running,
        Stopped,
        Paused,
        StartPending,
        StopPending
    }

    /// <summary>
    /// How an incoming activation file reaches this computer.
    /// </summary>
    public enum MoveStrategy
    {
        /// <summary>The file is for this computer only: move it into the activation folder.</summary>
        MOVE_ACTIVATION,
        /// <summary>The file is also for other computers: copy it, leaving it for them.</summary>
        COPY_ACTIVATION,
        /// <summary>A CodeMeter update: import it into its container.</summary>
        CODEMETER_UPDATE
    }

    /// <summary>
    /// One use (checkout or borrow) of a served feature.
    /// </summary>
    public class ConcurrentFeatureDetail
    {
        public ConcurrentFeatureDetail(string user, string computer, int quantity, DateTime? start, DateTime? end)
        {
            User = user;
            Computer = computer;
            Quantity = quantity;
            Start = start;
            End = end;
        }

        public string User { get; private set; }
        public string Computer { get; private set; }
        public int Quantity { get; private set; }
        public DateTime? Start { get; private set; }
        public DateTime? End { get; private set; }
    }

    /// <summary>
    /// Borrow request parameters.
    /// </summary>
    public class BorrowParameters
    {
        public BorrowParameters(TimeSpan borrowPeriod)
        {
            BorrowPeriod = borrowPeriod;
        }

        public TimeSpan BorrowPeriod { get; private set; }
    }

    /// <summary>
    /// Progress of a borrow of one feature.
    /// </summary>
    public class BorrowEventArgs : AsyncCompletedEventArgs
    {
        public BorrowEventArgs(FeatureInfo feature, Exception error, bool cancelled)
            : base(error, cancelled, null)
        {
            if (null != feature)
            {
                FeatureName = feature.FeatureName;
                KeyForBorrow = feature.KeyForBorrow;
            }
        }

        public string FeatureName { get; private set; }
        public string KeyForBorrow { get; private set; }
    }

    /// <summary>
    /// Progress of a return of one feature.
    /// </summary>
    public class ReturnEventArgs : AsyncCompletedEventArgs
    {
        public ReturnEventArgs(FeatureInfo feature, Exception error, bool cancelled)
            : base(error, cancelled, null)
        {
            if (null != feature)
            {
                FeatureName = feature.FeatureName;
                UnderlyingTechnology = feature.UnderlyingTechnology;
                IsUserContext = BorrowContext.UserContext == feature.BorrowContext;
                BorrowExpiration = feature.BorrowEndTime;
                FeatureInfoCm cm = feature as FeatureInfoCm;
                if (null != cm)
                {
                    Source = cm.Source;
                    Destination = cm.SelectedDestination;
                }
            }
        }

        public string FeatureName { get; private set; }
        public FeatureInfo.Technology UnderlyingTechnology { get; private set; }
        public bool IsUserContext { get; private set; }
        public BindingInfo Source { get; private set; }
        public BindingInfo Destination { get; private set; }
        public DateTime? BorrowExpiration { get; private set; }
    }

    /// <summary>
    /// Features found so far by a feature list refresh.
    /// </summary>
    public class FeatureEventArgs : ProgressChangedEventArgs
    {
        public FeatureEventArgs(IEnumerable<FeatureInfo> features, int progressPercentage)
            : base(progressPercentage, null)
        {
            Features = features;
        }

        public IEnumerable<FeatureInfo> Features { get; private set; }
    }

    /// <summary>
    /// End of a feature list refresh.
    /// </summary>
    public class RefreshFeatureListCompletedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Status of one licence server of the search path.
    /// </summary>
    public class ServerStatusEventArgs : EventArgs
    {
        /// <summary>
        /// What is wrong with a server (FlexNet "fnp", CodeMeter "cm").
        /// </summary>
        public enum StatusValue
        {
            Ok,
            fnpNeedsUpdate,
            fnpshellError,
            fnpUnresponsive,
            fnpUnresponsiveCmUnresponsive,
            fnpUnresponsiveCmCheckConfig,
            cm51Unresponsive,
            cm51UnresponsiveCmCheckConfig
        }

        public ServerStatusEventArgs(string serverName, StatusValue status)
        {
            ServerName = serverName;
            Status = status;
        }

        public string ServerName { get; private set; }
        public StatusValue Status { get; private set; }
    }
}
