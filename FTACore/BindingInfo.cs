using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using TorvaZa.SolviTo.FTACommon;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// Kinds of binding (host ID) an activation can be bound to.
    /// </summary>
    public enum BindingTypeCode
    {
        Unknown,
        /// <summary>A FlexNet host ID (host name, Ethernet address, disk serial number, dongle).</summary>
        Local,
        /// <summary>A CodeMeter container reached by its universal binding.</summary>
        CodeMeter,
        CodeMeterComputer,
        CodeMeterDongle,
        CustomerContainer,
        ProductContainer
    }

    /// <summary>
    /// A binding: the host ID of a computer or a CodeMeter container that activations are bound to.
    /// </summary>
    public class BindingInfo
    {
        private static readonly Regex EthernetPattern = new Regex("^[0-9A-Fa-f]{12}$");
        private static readonly Regex CodeMeterPattern = new Regex(@"^\d{1,3}-\d{4,10}$");

        protected BindingInfo(BindingTypeCode bindingType, string hostId, string name, string description, string computerName)
        {
            BindingType = bindingType;
            HostID = hostId ?? String.Empty;
            Name = name;
            UnformattedDescription = description ?? String.Empty;
            ComputerName = computerName;
        }

        #region Properties

        public BindingTypeCode BindingType { get; private set; }

        public string BindingTypeString
        {
            get { return BindingType.ToString(); }
        }

        public string HostID { get; private set; }

        /// <summary>
        /// The host ID without its FlexNet type prefix (e.g. "HOSTNAME=").
        /// </summary>
        public string ShortHostID
        {
            get
            {
                int equals = HostID.IndexOf('=');
                return (equals < 0) ? HostID : HostID.Substring(equals + 1);
            }
        }

        /// <summary>
        /// The host ID as the technology writes it into an activation.
        /// </summary>
        public string TechSpecificHostID
        {
            get { return HostID; }
        }

        /// <summary>Upper-case DNS name of the computer the binding belongs to.</summary>
        public string ComputerName { get; internal set; }

        /// <summary>Name the user gave the binding.</summary>
        public string Name { get; set; }

        public string UnformattedDescription { get; private set; }

        /// <summary>
        /// Description with the host ID and, for other computers, the computer name.
        /// </summary>
        public string Description
        {
            get
            {
                string text = String.IsNullOrEmpty(UnformattedDescription) ? HostID : UnformattedDescription + " " + HostID;
                return IsLocal || String.IsNullOrEmpty(ComputerName) ? text : text + " (" + ComputerName + ")";
            }
        }

        /// <summary>
        /// Where the binding is: its name or host ID on its computer.
        /// </summary>
        public string LocationIdentifier
        {
            get
            {
                string what = String.IsNullOrEmpty(Name) ? HostID : Name;
                return String.IsNullOrEmpty(ComputerName) ? what : what + " @ " + ComputerName;
            }
        }

        /// <summary>The transport file the binding was read from; null for this computer's bindings.</summary>
        public string LoadedFromTransportFileName { get; internal set; }

        public bool IsLocal
        {
            get { return String.Equals(ComputerName, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase) && (null == LoadedFromTransportFileName); }
        }

        internal bool IsEthernet
        {
            get { return (BindingTypeCode.Local == BindingType) && EthernetPattern.IsMatch(HostID); }
        }

        public BindingInfo AsCodeMeter
        {
            get { return IsCodeMeterBindingByTypeCodeString(BindingTypeString) ? this : null; }
        }

        public BindingInfo AsFlexNet
        {
            get { return IsFlexBindingByTypeCodeString(BindingTypeString) ? this : null; }
        }

        public BindingDestinationSelector DestinationSelector
        {
            get { return new BindingDestinationSelector(this); }
        }

        #endregion

        #region Methods

        public bool IsDuplicateOf(string bindingText)
        {
            if (String.IsNullOrWhiteSpace(bindingText))
                return false;

            bindingText = bindingText.Trim();
            return String.Equals(HostID, bindingText, StringComparison.OrdinalIgnoreCase) ||
                   String.Equals(ShortHostID, bindingText, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsDuplicateOf(BindingInfo other)
        {
            return (null != other) && ((null == AsCodeMeter) == (null == other.AsCodeMeter)) &&
                   String.Equals(HostID, other.HostID, StringComparison.OrdinalIgnoreCase);
        }

        public bool BindingSupportsProductVersionTechnology(TechSupportedFlags techSupported)
        {
            if (TechSupportedFlags.None == techSupported)
                return true;

            if (null != AsCodeMeter)
                return techSupported.HasFlag(TechSupportedFlags.CodeMeter) || techSupported.HasFlag(TechSupportedFlags.Csf) || techSupported.HasFlag(TechSupportedFlags.Swarms);

            return techSupported.HasFlag(TechSupportedFlags.FlexNet);
        }

        /// <summary>
        /// Makes a binding for a host ID typed or read from a file.
        /// </summary>
        /// <param name="enteredByUser">True when the text was typed, so it is trimmed first</param>
        public static BindingInfo Create(BindingTypeCode bindingType, string hostId, string name, bool enteredByUser)
        {
            if (enteredByUser && null != hostId)
                hostId = hostId.Trim();

            return Create(bindingType, hostId, name, String.Empty, null, null);
        }

        internal static BindingInfo Create(BindingTypeCode bindingType, string hostId, string name, string description, string computerName, string transferRequest)
        {
            if (IsCodeMeterBindingByTypeCodeString(bindingType.ToString()))
                return new BindingCmBase(bindingType, hostId, name, description, computerName, transferRequest);

            return new BindingInfo(bindingType, hostId, name, description, computerName);
        }

        /// <summary>
        /// Guesses the binding type from a host ID's form.
        /// </summary>
        public static BindingTypeCode GuessHostIDType(string bindingText)
        {
            if (String.IsNullOrWhiteSpace(bindingText))
                return BindingTypeCode.Unknown;

            string text = bindingText.Trim();
            if (CodeMeterPattern.IsMatch(text))
                return BindingTypeCode.CodeMeter;

            if (EthernetPattern.IsMatch(text) ||
                Regex.IsMatch(text, "^(HOSTNAME|DISK_SERIAL_NUM|FLEXID|ID|INTERNET)=[^ =]+$", RegexOptions.IgnoreCase))
            {
                return BindingTypeCode.Local;
            }

            return BindingTypeCode.Unknown;
        }

        public static bool IsCodeMeterBindingByTypeCodeString(string bindingTypeString)
        {
            BindingTypeCode code;
            return Enum.TryParse(bindingTypeString, true, out code) && code >= BindingTypeCode.CodeMeter;
        }

        public static bool IsFlexBindingByTypeCodeString(string bindingTypeString)
        {
            return String.Equals(bindingTypeString, BindingTypeCode.Local.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }

    /// <summary>
    /// Version of a CodeMeter container (firmware).
    /// </summary>
    public class BoxInfo
    {
        public BoxInfo(int majorVersion, int minorVersion)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
        }

        public int MajorVersion { get; private set; }
        public int MinorVersion { get; private set; }
    }

    /// <summary>
    /// A CodeMeter container binding.
    /// </summary>
    public class BindingCmBase : BindingInfo
    {
        internal BindingCmBase(BindingTypeCode bindingType, string hostId, string name, string description, string computerName, string transferRequest)
            : base(bindingType, hostId, name, description, computerName)
        {
            LicenseTransferRequest = transferRequest;
            BoxInfo = new BoxInfo(0, 0);
        }

        /// <summary>
        /// The container's licence transfer request, Base64 text; null when it has none.
        /// </summary>
        public string LicenseTransferRequest { get; internal set; }

        public BoxInfo BoxInfo { get; internal set; }
    }

    /// <summary>
    /// A set of bindings with the views the pages list them in.
    /// </summary>
    public class BindingCollection
    {
        private readonly List<BindingInfo> bindings = new List<BindingInfo>();

        public IEnumerable<BindingInfo> EverythingEnumerator
        {
            get { return bindings.ToList(); }
        }

        public List<BindingInfo> EverythingList
        {
            get { return bindings.ToList(); }
        }

        /// <summary>Every binding but the Ethernet addresses of FlexNet.</summary>
        public IEnumerable<BindingInfo> DefaultEnumerator
        {
            get { return bindings.Where(b => !b.IsEthernet).ToList(); }
        }

        /// <summary>As DefaultEnumerator, each CodeMeter container once, by its universal binding.</summary>
        public IEnumerable<BindingInfo> DefaultEnumeratorWithoutCMDuplicates
        {
            get { return Distinct(DefaultEnumerator); }
        }

        public IEnumerable<BindingInfo> CodeMeterEnumerator
        {
            get { return bindings.Where(b => null != b.AsCodeMeter).ToList(); }
        }

        /// <summary>Each CodeMeter container once, by its universal binding.</summary>
        public IEnumerable<BindingInfo> CmByBindingEnumerator
        {
            get { return Distinct(CodeMeterEnumerator); }
        }

        /// <summary>The universal bindings of the CodeMeter containers.</summary>
        public IEnumerable<BindingInfo> UniversalCodeMeterEnumerator
        {
            get { return bindings.Where(b => BindingTypeCode.CodeMeter == b.BindingType).ToList(); }
        }

        public IEnumerable<BindingInfo> FlexNetEnumeratorWithEthernet
        {
            get { return bindings.Where(b => null != b.AsFlexNet).ToList(); }
        }

        public void Add(BindingInfo binding)
        {
            if (null != binding)
                bindings.Add(binding);
        }

        public void Clear()
        {
            bindings.Clear();
        }

        public int RemoveAll(Predicate<BindingInfo> match)
        {
            return bindings.RemoveAll(match);
        }

        public static BindingInfo Find(IEnumerable<BindingInfo> source, Predicate<BindingInfo> match)
        {
            return (null == source) ? null : source.FirstOrDefault(b => match(b));
        }

        private static IEnumerable<BindingInfo> Distinct(IEnumerable<BindingInfo> source)
        {
            List<BindingInfo> result = new List<BindingInfo>();
            foreach (BindingInfo binding in source)
            {
                int duplicate = (null == binding.AsCodeMeter) ? -1 : result.FindIndex(b => b.IsDuplicateOf(binding));
                if (duplicate < 0)
                    result.Add(binding);
                else if (BindingTypeCode.CodeMeter == binding.BindingType)
                    result[duplicate] = binding;
            }
            return result;
        }
    }

    /// <summary>
    /// A place activation files can be written to: this computer's activation folder or a drive.
    /// </summary>
    public class BindingDestination
    {
        public BindingDestination(string driveLetter, string destination, string displayDestination)
            : this(driveLetter, destination, displayDestination, true, false, false)
        {
        }

        public BindingDestination(string driveLetter, string destination, string displayDestination, bool enabled, bool isFlexNetDongle, bool isCodeMeterDongle)
        {
            DriveLetter = driveLetter;
            Destination = destination;
            DisplayDestination = displayDestination;
            Enabled = enabled;
            IsFlexNetDongle = isFlexNetDongle;
            IsCodeMeterDongle = isCodeMeterDongle;
        }

        public string DriveLetter { get; private set; }
        public string Destination { get; private set; }
        public string DisplayDestination { get; private set; }
        internal bool Enabled { get; private set; }
        internal bool IsFlexNetDongle { get; private set; }
        internal bool IsCodeMeterDongle { get; private set; }

        internal bool IsLocalComputer
        {
            get { return PathElementLocal.Default == Destination; }
        }
    }

    /// <summary>
    /// Picks the destinations an activation for a binding can be written to.
    /// </summary>
    public class BindingDestinationSelector
    {
        private readonly BindingInfo binding;

        internal BindingDestinationSelector(BindingInfo binding)
        {
            this.binding = binding;
        }

        /// <summary>
        /// This computer's activations go to its activation folder or a drive; another computer's
        /// FlexNet activations go to a drive (a FlexNet dongle's to a FlexNet dongle drive);
        /// CodeMeter activations go into the container itself, so no drive suits them.
        /// </summary>
        public List<BindingDestination> Filter(IList<BindingDestination> availableDestinations)
        {
            if (null != binding.AsCodeMeter)
                return new List<BindingDestination>();

            bool flexDongle = binding.HostID.StartsWith("FLEXID=", StringComparison.OrdinalIgnoreCase);
            return availableDestinations.Where(d =>
                (binding.IsLocal && d.IsLocalComputer) ||
                (d.Enabled && !d.IsLocalComputer && (!flexDongle || d.IsFlexNetDongle))).ToList();
        }

        public BindingDestination SelectDefault(List<BindingDestination> destinations)
        {
            return destinations.FirstOrDefault();
        }

        public bool CanChangeDefault(List<BindingDestination> destinations)
        {
            return destinations.Count > 1;
        }
    }

    /// <summary>
    /// A removable drive.
    /// </summary>
    public class DriveInfoPlus
    {
        private readonly DriveInfo drive;

        private DriveInfoPlus(DriveInfo drive)
        {
            this.drive = drive;
        }

        public static IEnumerable<DriveInfoPlus> GetRemovableDrives()
        {
            List<DriveInfoPlus> drives = new List<DriveInfoPlus>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (DriveType.Removable == drive.DriveType && drive.IsReady)
                        drives.Add(new DriveInfoPlus(drive));
                }
                catch (IOException)
                {
                    // A drive that goes away while it is asked is skipped.
                }
            }
            return drives;
        }

        public static implicit operator DriveInfo(DriveInfoPlus drive)
        {
            return drive.drive;
        }

        public string Name
        {
            get { return drive.Name; }
        }

        public string VolumeLabel
        {
            get { return drive.VolumeLabel; }
        }

        public DirectoryInfo RootDirectory
        {
            get { return drive.RootDirectory; }
        }

        public long AvailableFreeSpace
        {
            get { return drive.AvailableFreeSpace; }
        }

        public bool IsFlexNetDongle
        {
            get { return VolumeLabel.IndexOf("FLEXID", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        public bool IsCodeMeterDongle
        {
            get { return VolumeLabel.IndexOf("CMSTICK", StringComparison.OrdinalIgnoreCase) >= 0; }
        }
    }
}
