using System;
using System.Globalization;
using TorvaZa.SolviTo.FTACommon;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// Where a feature lives: on this computer only, on a server it can be borrowed from, or
    /// borrowed into the user's or the system's context.
    /// </summary>
    public enum BorrowContext
    {
        NodeLocked,
        BorrowFromServer,
        User,
        UserContext = User,
        System
    }

    /// <summary>
    /// One activation (licensed feature) as listed from the activation files, the licence
    /// servers and the CodeMeter containers.
    /// </summary>
    public class FeatureInfo : ICustomSort<FeatureInfo, FeatureInfo.SortOrder>
    {
        /// <summary>
        /// Sort orders of feature lists.
        /// </summary>
        public enum SortOrder
        {
            /// <summary>By product, then activation, then highest version first.</summary>
            PID
        }

        /// <summary>
        /// Licensing technology behind a feature.
        /// </summary>
        public enum Technology
        {
            FlexNet,
            Flex = FlexNet,
            CodeMeter,
            Cm = CodeMeter
        }

        #region Properties

        public string FeatureName { get; internal set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string Version { get; set; }
        public string SerialNumber { get; set; }

        /// <summary>
        /// Where the feature is served from: a licence server, or the folder or container holding it.
        /// </summary>
        public string Server { get; internal set; }

        public Technology UnderlyingTechnology { get; internal set; }
        public BorrowContext BorrowContext { get; internal set; }
        public uint AvailableCount { get; internal set; }
        public uint TotalUseCount { get; internal set; }
        public uint BorrowedUseCount { get; internal set; }
        public uint MaxBorrowHours { get; internal set; }
        public DateTime? ExpiryDate { get; internal set; }
        public DateTime? StartDate { get; internal set; }
        public DateTime? BorrowStartTime { get; internal set; }
        public DateTime? BorrowEndTime { get; internal set; }

        /// <summary>
        /// Set when the feature could not be read.
        /// </summary>
        public Exception Error { get; internal set; }

        /// <summary>
        /// Name of the feature this one is a part of, if any.
        /// </summary>
        public string ParentFeatureName { get; internal set; }

        /// <summary>
        /// True when this computer serves the feature.
        /// </summary>
        internal bool IsLocal { get; set; }

        /// <summary>
        /// True when no licence server serves the feature (so it has no counts).
        /// </summary>
        public bool IsNotServed { get; internal set; }

        public bool IsNodeLocked
        {
            get { return BorrowContext.NodeLocked == BorrowContext; }
        }

        public bool IsServedRemotely
        {
            get { return !IsLocal; }
        }

        public bool IsBorrowed
        {
            get { return BorrowContext.User == BorrowContext || BorrowContext.System == BorrowContext; }
        }

        public double VersionAsDouble
        {
            get
            {
                double value;
                return Double.TryParse(Version, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0.0;
            }
        }

        /// <summary>
        /// A feature is valid to the last tick of its expiry day.
        /// </summary>
        public bool IsExpired
        {
            get { return IsPast(ExpiryDate); }
        }

        /// <summary>
        /// True when an expiry date (valid to the last tick of its day) has passed.
        /// </summary>
        internal static bool IsPast(DateTime? expiry)
        {
            return (null != expiry) && (DateTime.Now > expiry.Value.Date.AddDays(1).AddTicks(-1));
        }

        public bool IsBetweenStartAndEndDates
        {
            get { return ((null == StartDate) || (StartDate.Value <= DateTime.Now)) && !IsExpired; }
        }

        /// <summary>
        /// A served feature with a borrow term, an unused count, and within its dates can be borrowed.
        /// </summary>
        public virtual bool IsBorrowable
        {
            get
            {
                return (BorrowContext.BorrowFromServer == BorrowContext) && !IsNotServed && (MaxBorrowHours > 0u) &&
                       (TotalUseCount < AvailableCount) && IsBetweenStartAndEndDates && (null == Error);
            }
        }

        /// <summary>
        /// Unique key of the feature within one borrow request.
        /// </summary>
        public virtual string KeyForBorrow
        {
            get { return String.Join("|", UnderlyingTechnology, (FeatureName ?? "").ToLowerInvariant(), Version, Server, SerialNumber); }
        }

        #endregion

        #region Methods

        public bool IsSubFeature()
        {
            return !String.IsNullOrEmpty(ParentFeatureName);
        }

        public bool IsItMe()
        {
            return IsLocal;
        }

        public bool FeatureNameEqual(FeatureInfo other)
        {
            return (null != other) && String.Equals(FeatureName, other.FeatureName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Borrow lists show one row per activation and technology (and CodeMeter source).
        /// </summary>
        public virtual bool EqualForBorrow(FeatureInfo other)
        {
            return FeatureNameEqual(other) && (UnderlyingTechnology == other.UnderlyingTechnology) && (IsBorrowed == other.IsBorrowed);
        }

        public bool ComesBefore(FeatureInfo other, SortOrder sortOrder)
        {
            int result = String.Compare(ProductName, other.ProductName, StringComparison.OrdinalIgnoreCase);
            if (0 == result)
                result = String.Compare(FeatureName, other.FeatureName, StringComparison.OrdinalIgnoreCase);
            if (0 == result)
                result = -CompareVersionStrings(Version, other.Version);
            return result < 0;
        }

        /// <summary>
        /// Merges another listing of the same feature (e.g. a second INCREMENT line) into a new
        /// feature. Returns null when other is not the same feature.
        /// </summary>
        public virtual FeatureInfo Coalesce(FeatureInfo other)
        {
            if (!Equals(other))
                return null;

            FeatureInfo merged = (FeatureInfo)MemberwiseClone();
            merged.AvailableCount += other.AvailableCount;
            merged.TotalUseCount += other.TotalUseCount;
            merged.BorrowedUseCount += other.BorrowedUseCount;
            merged.MaxBorrowHours = Math.Max(MaxBorrowHours, other.MaxBorrowHours);
            if (CompareExpiryStrings(Format(other.ExpiryDate), Format(ExpiryDate)) > 0)
                merged.ExpiryDate = other.ExpiryDate;
            return merged;
        }

        /// <summary>
        /// Keeps the best feature of a borrow list row: a higher version with an available count
        /// replaces this one, the same version adds its counts. Returns null when nothing changes.
        /// </summary>
        public virtual FeatureInfo CoalesceForBorrow(FeatureInfo other)
        {
            if (!EqualForBorrow(other))
                return null;

            if (other.AvailableCount > 0 && other.VersionAsDouble > VersionAsDouble)
                return other;

            if (other.VersionAsDouble == VersionAsDouble && !Equals(other))
            {
                FeatureInfo merged = (FeatureInfo)MemberwiseClone();
                merged.AvailableCount += other.AvailableCount;
                merged.TotalUseCount += other.TotalUseCount;
                merged.BorrowedUseCount += other.BorrowedUseCount;
                return merged;
            }

            return null;
        }

        /// <summary>
        /// Compares expiry strings: "permanent" (or empty) is later than any date.
        /// </summary>
        public static int CompareExpiryStrings(string a, string b)
        {
            DateTime? dateA = ParseExpiry(a);
            DateTime? dateB = ParseExpiry(b);
            if (dateA == dateB)
                return 0;
            if (null == dateA)
                return 1;
            if (null == dateB)
                return -1;
            return dateA.Value.CompareTo(dateB.Value);
        }

        /// <summary>
        /// Compares dotted version strings part by part, numerically where both parts are numbers.
        /// </summary>
        public static int CompareVersionStrings(string a, string b)
        {
            string[] partsA = (a ?? "").Split('.');
            string[] partsB = (b ?? "").Split('.');
            for (int i = 0; i < Math.Max(partsA.Length, partsB.Length); i++)
            {
                string partA = i < partsA.Length ? partsA[i] : "0";
                string partB = i < partsB.Length ? partsB[i] : "0";
                long numberA, numberB;
                int result = (Int64.TryParse(partA, out numberA) && Int64.TryParse(partB, out numberB))
                    ? numberA.CompareTo(numberB)
                    : String.Compare(partA, partB, StringComparison.OrdinalIgnoreCase);
                if (0 != result)
                    return result;
            }
            return 0;
        }

        /// <summary>
        /// Parses an expiry as shown or as written in an activation file; null for a permanent one.
        /// </summary>
        internal static DateTime? ParseExpiry(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
                return null;

            text = text.Trim();
            string[] formats = { "d-MMM-yyyy", "dd-MMM-yyyy", "yyyy-MM-dd" };
            DateTime date;
            if (DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ||
                DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                // FlexNet writes the year 0 (or 1-jan-0) for "never expires".
                return date.Year <= 1 ? (DateTime?)null : date;
            }
            return null;
        }

        private static string Format(DateTime? date)
        {
            return (null == date) ? null : date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            FeatureInfo other = obj as FeatureInfo;
            return (null != other) && (GetType() == other.GetType()) && (KeyForBorrow == other.KeyForBorrow) &&
                   (BorrowContext == other.BorrowContext);
        }

        public override int GetHashCode()
        {
            return KeyForBorrow.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// A licence in a CodeMeter container.
    /// </summary>
    public class FeatureInfoCm : FeatureInfo
    {
        public FeatureInfoCm()
        {
            UnderlyingTechnology = Technology.CodeMeter;
        }

        /// <summary>The container holding the licence.</summary>
        public BindingInfo Source { get; set; }

        /// <summary>The container the licence goes to (chosen to borrow into, or given back to when borrowed).</summary>
        public BindingInfo SelectedDestination { get; set; }

        /// <summary>The containers the licence can be transferred into.</summary>
        public BindingCollection TransferDestinations { get; set; }

        /// <summary>Number of licences the container lacks against what it should hold.</summary>
        public int UnderrunCount { get; internal set; }

        public bool Underrun
        {
            get { return UnderrunCount > 0; }
        }

        public override bool IsBorrowable
        {
            get
            {
                return !IsBorrowed && (MaxBorrowHours > 0u) && (TotalUseCount < AvailableCount) && IsBetweenStartAndEndDates &&
                       (null == Error) && (null != Source);
            }
        }

        public override string KeyForBorrow
        {
            get { return base.KeyForBorrow + "|" + ((null == Source) ? "" : Source.HostID); }
        }

        public override bool EqualForBorrow(FeatureInfo other)
        {
            FeatureInfoCm otherCm = other as FeatureInfoCm;
            return base.EqualForBorrow(other) && (null != otherCm) && (Source == otherCm.Source || (null != Source && Source.IsDuplicateOf(otherCm.Source)));
        }
    }
}
