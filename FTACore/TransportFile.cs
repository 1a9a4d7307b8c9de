/*
 * Reads and writes an XML transport file that carries, for each computer, its bindings, container
 * updates and receipts, plus a flat list of rehost entries, some of them marked for refresh.
 * TransportFile keeps an ordered list of computer names, a case-insensitive map from name to
 * updates, and a list of receipts keyed by computer; its private Computer helper keeps the list
 * and the map in step. Read clears and rebuilds all of this from the XML, and Write rebuilds the
 * whole document from memory before saving. ContainerUpdate and ContainerUpdateDetail serialize
 * themselves through ToXml and FromXml, with byte payloads as Base64 child elements and dates as
 * date-only strings. Read and write failures are raised as TransportFileException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// Kinds of container update a transport file carries.
    /// </summary>
    public enum ContainerUpdateType
    {
        /// <summary>A CodeMeter licence transfer (borrow by file).</summary>
        LICENSE_TRANSFER,
        /// <summary>A CodeMeter borrow return (return by file).</summary>
        BORROW_RETURN,
        /// <summary>Rehosted activations for this computer.</summary>
        Rehost,
        /// <summary>
        /// Alias with the same underlying value as Rehost, so a type attribute naming either one
        /// parses to the same kind.
        /// </summary>
        RehostData = Rehost,
        /// <summary>Refreshed activations to import and apply on this computer.</summary>
        ReturnPending,
        /// <summary>
        /// Alias with the same underlying value as ReturnPending, so both names read back as the
        /// same kind.
        /// </summary>
        ImportAndApply = ReturnPending
    }

    /// <summary>
    /// Thrown when a transport file cannot be read or written.
    /// </summary>
    public class TransportFileException : Exception
    {
        public TransportFileException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Read and Write use this overload so the exception that caused the failure stays
        /// available as InnerException.
        /// </summary>
        public TransportFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// One fulfilment line of a container update.
    /// </summary>
    public class ContainerUpdateDetail
    {
        /// <summary>
        /// Built by ContainerUpdate.AddDetail and by FromXml; values are stored as given, with no
        /// checks.
        /// </summary>
        internal ContainerUpdateDetail(string serialNumber, string productName, string version, string productVersion, uint sedbId,
                                       string rehostSedbIds, uint activationSedbId, int quantity, DateTime? expiration)
        {
            SerialNumber = serialNumber;
            ProductName = productName;
            Version = version;
            ProductVersion = productVersion;
            SedbId = sedbId;
            RehostSedbIds = rehostSedbIds;
            ActivationSedbId = activationSedbId;
            Quantity = quantity;
            Expiration = expiration;
        }

        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public string Version { get; private set; }
        public string ProductVersion { get; private set; }
        public uint SedbId { get; private set; }
        public string RehostSedbIds { get; private set; }
        public uint ActivationSedbId { get; private set; }
        public int Quantity { get; private set; }
        /// <summary>
        /// Null means no expiration; ToXml then writes no expiration attribute at all.
        /// </summary>
        public DateTime? Expiration { get; private set; }

        /// <summary>
        /// Null strings are written as empty attributes, so after a round trip they come back as
        /// empty strings rather than null. DateAttribute returns null for a missing date, and
        /// XElement ignores null content.
        /// </summary>
        internal XElement ToXml()
        {
            return new XElement("Detail",
                                new XAttribute("serial", SerialNumber ?? ""), new XAttribute("product", ProductName ?? ""),
                                new XAttribute("version", Version ?? ""), new XAttribute("productVersion", ProductVersion ?? ""),
                                new XAttribute("sedbId", SedbId), new XAttribute("rehostSedbIds", RehostSedbIds ?? ""),
                                new XAttribute("activationSedbId", ActivationSedbId), new XAttribute("quantity", Quantity),
                                TransportFile.DateAttribute("expiration", Expiration));
        }

        /// <summary>
        /// A missing attribute gives null for strings and 0 for numbers. A present but malformed
        /// number throws from the explicit conversion, and Read wraps that in a
        /// TransportFileException.
        /// </summary>
        internal static ContainerUpdateDetail FromXml(XElement element)
        {
            return new ContainerUpdateDetail((string)element.Attribute("serial"), (string)element.Attribute("product"),
                                             (string)element.Attribute("version"), (string)element.Attribute("productVersion"),
                                             (uint?)element.Attribute("sedbId") ?? 0u, (string)element.Attribute("rehostSedbIds"),
                                             (uint?)element.Attribute("activationSedbId") ?? 0u, (int?)element.Attribute("quantity") ?? 0,
                                             TransportFile.ReadDate(element.Attribute("expiration")));
        }
    }

    /// <summary>
    /// An update for one container (binding) carried in a transport file: new activation data,
    /// or the halves of a CodeMeter borrow or return by file.
    /// </summary>
    public class ContainerUpdate
    {
        /// <summary>
        /// Details returns this list itself; AddDetail and FromXml append to it in order, and ToXml
        /// writes it in that order.
        /// </summary>
        private readonly List<ContainerUpdateDetail> details = new List<ContainerUpdateDetail>();
        /// <summary>
        /// Kept in memory only: ToXml and FromXml do not carry it, so it is empty on every update
        /// that Read produces.
        /// </summary>
        private readonly List<RehostInfo> rehostInfos = new List<RehostInfo>();

        /// <summary>
        /// hostId becomes BindingId, which RemoveUpdate and receipts use to match updates.
        /// </summary>
        public ContainerUpdate(string hostId, string bindingTypeString, string name, string unformattedDescription, ContainerUpdateType type)
        {
            BindingId = hostId;
            BindingTypeString = bindingTypeString;
            Name = name;
            UnformattedDescription = unformattedDescription;
            ContainerUpdateType = type;
        }

        #region Properties

        public ContainerUpdateType ContainerUpdateType { get; private set; }

        /// <summary>Host ID of the container the update is for.</summary>
        public string BindingId { get; private set; }

        public string BindingTypeString { get; private set; }
        internal string Name { get; private set; }
        internal string UnformattedDescription { get; private set; }

        public IEnumerable<ContainerUpdateDetail> Details
        {
            get { return details; }
        }

        /// <summary>The activation data (a FlexNet activation file or a CodeMeter update).</summary>
        public byte[] Data { get; internal set; }

        /// <summary>Name of the FlexNet activation file the data is written to.</summary>
        public string FileName { get; internal set; }

        /// <summary>Host ID of the FlexNet binding the container replaces, if any.</summary>
        public string OldBindingIdBeforeTechChange { get; internal set; }

        public byte[] BorrowData { get; set; }
        public byte[] BorrowReceipt { get; set; }
        public byte[] ReturnContextData { get; set; }
        public byte[] ReturnData { get; set; }
        public byte[] ReturnReceipt { get; set; }
        public string BorrowSourceComputerName { get; set; }
        public string BorrowDestinationComputerName { get; set; }

        #endregion

        #region Methods

        public bool BindingTypeCodemeter()
        {
            // Decided from the type string alone, so it works even when GetBinding cannot build a
            // binding.
            return BindingInfo.IsCodeMeterBindingByTypeCodeString(BindingTypeString);
        }

        /// <summary>
        /// The binding of the updated container, as a binding of the given computer.
        /// </summary>
        public BindingInfo GetBinding(string computerName)
        {
            BindingTypeCode code;
            // Returns null when there is no host ID or when the type string names no
            // BindingTypeCode, compared case-insensitively.
            if (String.IsNullOrEmpty(BindingId) || !Enum.TryParse(BindingTypeString, true, out code))
                return null;

            // The binding is built without a licence transfer request, and computerName is stamped
            // on it as its owner.
            return BindingInfo.Create(code, BindingId, Name, UnformattedDescription, computerName, null);
        }

        public void AddDetail(string serialNumber, string productName, string version, string productVersion, uint sedbId,
                              string rehostSedbIds, uint activationSedbId, int quantity, DateTime? expiration)
        {
            // Each call appends a line, so duplicate details are kept and written twice.
            details.Add(new ContainerUpdateDetail(serialNumber, productName, version, productVersion, sedbId, rehostSedbIds,
                                                  activationSedbId, quantity, expiration));
        }

        public void AddRehostInfo(RehostInfo rehostInfo)
        {
            rehostInfos.Add(rehostInfo);
        }

        public IEnumerable<RehostInfo> RehostInfos()
        {
            return rehostInfos;
        }

        public void SetBorrowDestinationComputerName(string computerName)
        {
            // Does the same as the property setter.
            BorrowDestinationComputerName = computerName;
        }

        public void ClearBorrowData()
        {
            BorrowData = null;
        }

        public void ClearReturnData()
        {
            ReturnData = null;
        }

        /// <summary>
        /// Core attributes are always written, as empty strings when null. Optional attributes and
        /// byte payloads are written only when non-null, so FromXml restores null for exactly
        /// those. Details come last.
        /// </summary>
        internal XElement ToXml()
        {
            XElement element = new XElement("ContainerUpdate",
                                            new XAttribute("type", ContainerUpdateType), new XAttribute("bindingId", BindingId ?? ""),
                                            new XAttribute("bindingType", BindingTypeString ?? ""), new XAttribute("name", Name ?? ""),
                                            new XAttribute("description", UnformattedDescription ?? ""));
            Attribute(element, "fileName", FileName);
            Attribute(element, "oldBindingId", OldBindingIdBeforeTechChange);
            Attribute(element, "borrowSource", BorrowSourceComputerName);
            Attribute(element, "borrowDestination", BorrowDestinationComputerName);
            Bytes(element, "Data", Data);
            Bytes(element, "BorrowData", BorrowData);
            Bytes(element, "BorrowReceipt", BorrowReceipt);
            Bytes(element, "ReturnContext", ReturnContextData);
            Bytes(element, "ReturnData", ReturnData);
            Bytes(element, "ReturnReceipt", ReturnReceipt);
            element.Add(details.Select(d => d.ToXml()));
            return element;
        }

        internal static ContainerUpdate FromXml(XElement element)
        {
            ContainerUpdateType type;
            // This overload of Enum.TryParse is case-sensitive, so the type must match a member
            // name exactly.
            if (!Enum.TryParse((string)element.Attribute("type"), out type))
                throw new TransportFileException(String.Format(CoreStrings.TransportFileInvalid, element.Attribute("type")));

            ContainerUpdate update = new ContainerUpdate((string)element.Attribute("bindingId"), (string)element.Attribute("bindingType"),
                                                         (string)element.Attribute("name"), (string)element.Attribute("description"), type);
            // Missing optional attributes and byte children read back as null, mirroring ToXml,
            // which skips nulls.
            update.FileName = (string)element.Attribute("fileName");
            update.OldBindingIdBeforeTechChange = (string)element.Attribute("oldBindingId");
            update.BorrowSourceComputerName = (string)element.Attribute("borrowSource");
            update.BorrowDestinationComputerName = (string)element.Attribute("borrowDestination");
            update.Data = Bytes(element, "Data");
            update.BorrowData = Bytes(element, "BorrowData");
            update.BorrowReceipt = Bytes(element, "BorrowReceipt");
            update.ReturnContextData = Bytes(element, "ReturnContext");
            update.ReturnData = Bytes(element, "ReturnData");
            update.ReturnReceipt = Bytes(element, "ReturnReceipt");
            // AddRange enumerates the Select at once, so any bad Detail throws inside the caller's
            // try block.
            update.details.AddRange(element.Elements("Detail").Select(ContainerUpdateDetail.FromXml));
            return update;
        }

        /// <summary>
        /// Skips null so the reader can tell "not set" apart from an empty string.
        /// </summary>
        private static void Attribute(XElement element, string name, string value)
        {
            if (null != value)
                element.Add(new XAttribute(name, value));
        }

        private static void Bytes(XElement element, string name, byte[] value)
        {
            // An empty array still writes an empty element, which reads back as an empty array
            // rather than null.
            if (null != value)
                element.Add(new XElement(name, Convert.ToBase64String(value)));
        }

        private static byte[] Bytes(XElement element, string name)
        {
            XElement child = element.Element(name);
            // Convert.FromBase64String throws FormatException on invalid text; Read wraps it.
            return (null == child) ? null : Convert.FromBase64String(child.Value);
        }

        #endregion
    }

    /// <summary>
    /// The receipt of a container update: which activations arrived on a binding.
    /// </summary>
    public class ReceiptInfo
    {
        public ReceiptInfo(string bindingId, IEnumerable<ContainerUpdateDetail> details)
        {
            BindingId = bindingId;
            // ToList copies the details at once. This also forces the lazy FromXml Select in Read
            // to run inside its try block.
            Details = details.ToList();
        }

        public string BindingId { get; private set; }
        public IEnumerable<ContainerUpdateDetail> Details { get; private set; }
    }

    /// <summary>
    /// The transport (data) file carried between a computer without internet access and one with
    /// it: each computer's bindings, container updates and receipts, and the activations to
    /// rehost and refresh. Stored as XML.
    /// </summary>
    public class TransportFile
    {
        /// <summary>
        /// Date only, in the invariant culture: any time of day is dropped when written, and reads
        /// come back at midnight.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Used by Read and Write, and stamped on every binding that is loaded as
        /// LoadedFromTransportFileName.
        /// </summary>
        private readonly string fileSpec;

        /// <summary>Computer names in file order, each with its updates and receipts.</summary>
        private readonly List<string> computers = new List<string>();
        /// <summary>
        /// Keys compare ignoring case, while computers keeps file order and the first spelling of
        /// each name. Computer adds to both together.
        /// </summary>
        private readonly Dictionary<string, List<ContainerUpdate>> updates = new Dictionary<string, List<ContainerUpdate>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A list, not a map, so one computer can hold several receipts, including ones for the
        /// same binding.
        /// </summary>
        private readonly List<KeyValuePair<string, ReceiptInfo>> receipts = new List<KeyValuePair<string, ReceiptInfo>>();

        public TransportFile(string fileSpec)
        {
            this.fileSpec = fileSpec;
            Bindings = new BindingCollection();
            RehostList = new RehostList();
            RefreshList = new RefreshList();
        }

        #region Properties

        public BindingCollection Bindings { get; private set; }
        public RehostList RehostList { get; private set; }
        public RefreshList RefreshList { get; private set; }

        public IEnumerable<ReceiptInfo> Receipts
        {
            // Returns a new list, so callers cannot change the stored receipts; the owning
            // computer names are dropped.
            get { return receipts.Select(r => r.Value).ToList(); }
        }

        /// <summary>The updates filed under this computer.</summary>
        public List<ContainerUpdate> ContainerUpdates
        {
            get { return GetContainerUpdates(ThisComputer); }
        }

        internal static string ThisComputer
        {
            // The DNS host name in upper case. It is used wherever a computer name is null: in
            // Computer, in Add for receipts, in Write and in WriteRehost.
            get { return Dns.GetHostName().ToUpperInvariant(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns why the file cannot be read and written, or null when it can.
        /// </summary>
        public static string ValidateTransportFileAccess(string fileSpec)
        {
            try
            {
                // Checks run in order: name, folder exists, file read-only attribute, file can be
                // opened, or the folder's read-only attribute when there is no file yet. The first
                // failure wins.
                if (String.IsNullOrWhiteSpace(fileSpec))
                    return CoreStrings.TransportFileNoName;

                string folder = Path.GetDirectoryName(Path.GetFullPath(fileSpec));
                if (!Directory.Exists(folder))
                    return String.Format(CoreStrings.TransportFileFolderMissing, folder);

                if (File.Exists(fileSpec))
                {
                    if ((File.GetAttributes(fileSpec) & FileAttributes.ReadOnly) != 0)
                        return String.Format(CoreStrings.TransportFileReadOnly, fileSpec);

                    // Opening for read and write, then closing at once, shows the file is writable
                    // and not locked by another process without changing it.
                    using (new FileStream(fileSpec, FileMode.Open, FileAccess.ReadWrite))
                    {
                    }
                }
                else if ((new DirectoryInfo(folder).Attributes & FileAttributes.ReadOnly) != 0)
                {
                    return String.Format(CoreStrings.TransportFileReadOnly, folder);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as an invalid path, denied access or a sharing
                // violation, is reported by its own message instead of being thrown.
                return ex.Message;
            }

            return null;
        }

        public List<ContainerUpdate> GetContainerUpdates(string computerName)
        {
            List<ContainerUpdate> list;
            // Returns a copy, so adding to the result does not change the file; use Add. A null
            // name gives an empty list here and is not mapped to ThisComputer.
            return (null != computerName && updates.TryGetValue(computerName, out list)) ? new List<ContainerUpdate>(list) : new List<ContainerUpdate>();
        }

        /// <summary>
        /// The updates filed under the index-th computer of the file.
        /// </summary>
        public List<ContainerUpdate> GetContainerUpdateByIndex(int index)
        {
            // An index out of range gives an empty list rather than throwing.
            return (index >= 0 && index < computers.Count) ? GetContainerUpdates(computers[index]) : new List<ContainerUpdate>();
        }

        public void Add(string computerName, ContainerUpdate update)
        {
            // Registers the computer if it is new, with null meaning ThisComputer, then appends;
            // duplicates are not checked.
            Computer(computerName).Add(update);
        }

        public void Add(RehostInfo rehostInfo)
        {
            // Goes into RehostList only; Write marks an entry for refresh only if RefreshList
            // references it.
            RehostList.Add(rehostInfo);
        }

        public void Add(ReceiptInfo receipt, BindingInfo binding)
        {
            // binding must be non-null. The receipt is filed under its computer, or under this one
            // when that is null.
            string computerName = binding.ComputerName ?? ThisComputer;
            // Registers the computer so Write emits a Computer element for it even when it has no
            // updates.
            Computer(computerName);
            receipts.Add(new KeyValuePair<string, ReceiptInfo>(computerName, receipt));
        }

        public void RemoveBinding(string computerName, string hostId)
        {
            // Both names compare ignoring case. A binding whose ComputerName is null matches only
            // a null computerName, not ThisComputer.
            Bindings.RemoveAll(b => String.Equals(b.ComputerName, computerName, StringComparison.OrdinalIgnoreCase) &&
                                    String.Equals(b.HostID, hostId, StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveUpdate(string bindingId)
        {
            // Searches every computer. The computer entries stay, so Write still emits them even
            // when their lists become empty.
            foreach (List<ContainerUpdate> list in updates.Values)
            {
                list.RemoveAll(u => String.Equals(u.BindingId, bindingId, StringComparison.OrdinalIgnoreCase));
            }
        }

        public void RemoveComputer(string computerName)
        {
            computers.RemoveAll(c => String.Equals(c, computerName, StringComparison.OrdinalIgnoreCase));
            // The guard is needed because Dictionary.Remove throws on a null key; the other
            // filters accept null.
            if (null != computerName)
                updates.Remove(computerName);
            receipts.RemoveAll(r => String.Equals(r.Key, computerName, StringComparison.OrdinalIgnoreCase));
            Bindings.RemoveAll(b => String.Equals(b.ComputerName, computerName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the file. An empty file, or one not written yet, reads as an empty transport file.
        /// </summary>
        public void Read()
        {
            XDocument document;
            try
            {
                // A rehost writes its request into a file the user has just named.
                if (!File.Exists(fileSpec) || new FileInfo(fileSpec).Length == 0)
                    return;
                document = XDocument.Load(fileSpec);
            }
            catch (Exception ex)
            {
                throw new TransportFileException(String.Format(CoreStrings.TransportFileCannotRead, fileSpec, ex.Message), ex);
            }

            XElement root = document.Root;
            // The root is checked before anything is cleared, so a file with the wrong root keeps
            // the earlier contents. A failure later in parsing leaves partly loaded state.
            if (null == root || root.Name != "TransportFile")
                throw new TransportFileException(String.Format(CoreStrings.TransportFileInvalid, fileSpec));

            computers.Clear();
            updates.Clear();
            receipts.Clear();
            Bindings.Clear();
            RehostList.Clear();
            RefreshList.Clear();

            try
            {
                foreach (XElement computer in root.Elements("Computer"))
                {
                    // The name is passed on as it is. With no name attribute, updates go under
                    // ThisComputer through Computer, while bindings and receipts keep a null
                    // computer name.
                    string name = (string)computer.Attribute("name");
                    List<ContainerUpdate> list = Computer(name);
                    foreach (XElement binding in computer.Elements("Binding"))
                    {
                        BindingInfo info = ReadBinding(binding, name);
                        // Bindings of an unknown type are skipped without an error.
                        if (null != info)
                            Bindings.Add(info);
                    }
                    // Updates are appended to the computer's own list, so two Computer elements
                    // with the same name merge.
                    list.AddRange(computer.Elements("ContainerUpdate").Select(ContainerUpdate.FromXml));
                    foreach (XElement receipt in computer.Elements("Receipt"))
                    {
                        receipts.Add(new KeyValuePair<string, ReceiptInfo>(name, new ReceiptInfo((string)receipt.Attribute("bindingId"),
                            receipt.Elements("Detail").Select(ContainerUpdateDetail.FromXml))));
                    }
                }

                foreach (XElement rehost in root.Elements("Rehost"))
                {
                    RehostInfo info = ReadRehost(rehost);
                    RehostList.Add(info);
                    // Only the presence of the attribute counts, whatever its value. The
                    // RefreshInfo wraps the same RehostInfo instance that is in RehostList, which
                    // the reference check in Write relies on.
                    if (null != rehost.Attribute("refresh"))
                        RefreshList.Add(new RefreshInfo(info));
                }
            }
            catch (TransportFileException)
            {
                // Rethrown as is so a TransportFileException is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new TransportFileException(String.Format(CoreStrings.TransportFileCannotRead, fileSpec, ex.Message), ex);
            }
        }

        /// <summary>
        /// Writes the file.
        /// </summary>
        public void Write()
        {
            // Read does not look at this version attribute.
            XElement root = new XElement("TransportFile", new XAttribute("version", 1));
            // Known computers come first, then computers found only on bindings, with duplicates
            // removed ignoring case. For example, computers [PC1] with bindings on pc1 and PC2
            // gives PC1, PC2.
            foreach (string name in computers.Union(Bindings.EverythingEnumerator.Select(b => b.ComputerName ?? ThisComputer), StringComparer.OrdinalIgnoreCase).ToList())
            {
                XElement computer = new XElement("Computer", new XAttribute("name", name));
                // Bindings with a null ComputerName are written under ThisComputer. Read then
                // gives them that name instead of null.
                foreach (BindingInfo binding in Bindings.EverythingEnumerator.Where(b => String.Equals(b.ComputerName ?? ThisComputer, name, StringComparison.OrdinalIgnoreCase)))
                {
                    computer.Add(WriteBinding(binding));
                }
                // The dictionary lookup ignores case, so updates filed under any spelling of the
                // name are written here.
                computer.Add(GetContainerUpdates(name).Select(u => u.ToXml()));
                foreach (KeyValuePair<string, ReceiptInfo> receipt in receipts.Where(r => String.Equals(r.Key, name, StringComparison.OrdinalIgnoreCase)))
                {
                    computer.Add(new XElement("Receipt", new XAttribute("bindingId", receipt.Value.BindingId ?? ""),
                                              receipt.Value.Details.Select(d => d.ToXml())));
                }
                root.Add(computer);
            }

            // Writes each rehost once, even if it also sits in RefreshList. Refresh entries whose
            // rehost is not in RehostList are still written, using RehostInfo's default equality.
            foreach (RehostInfo info in RehostList.Union(RefreshList.Select(r => r.RehostInfo)).ToList())
            {
                XElement rehost = WriteRehost(info);
                if (RefreshList.Any(r => r.RehostInfo == info))
                    rehost.Add(new XAttribute("refresh", true));
                root.Add(rehost);
            }

            try
            {
                // The whole document is built in memory before Save replaces the file, so an error
                // while building leaves the old file on disk.
                new XDocument(root).Save(fileSpec);
            }
            catch (Exception ex)
            {
                throw new TransportFileException(String.Format(CoreStrings.TransportFileCannotWrite, fileSpec, ex.Message), ex);
            }
        }

        private List<ContainerUpdate> Computer(string computerName)
        {
            // Null maps to ThisComputer; a name already known under another spelling keeps its
            // first spelling in computers.
            computerName = computerName ?? ThisComputer;
            if (!computers.Contains(computerName, StringComparer.OrdinalIgnoreCase))
                computers.Add(computerName);

            List<ContainerUpdate> list;
            if (!updates.TryGetValue(computerName, out list))
            {
                list = new List<ContainerUpdate>();
                updates[computerName] = list;
            }
            return list;
        }

        private XElement WriteBinding(BindingInfo binding)
        {
            // Written as the binding states them. A CodeMeter binding also stores its box version
            // as major.minor, and its transfer request when one exists.
            XElement element = new XElement("Binding", new XAttribute("type", binding.BindingTypeString), new XAttribute("hostId", binding.HostID),
                                            new XAttribute("name", binding.Name ?? ""), new XAttribute("description", binding.UnformattedDescription));
            BindingCmBase cm = binding as BindingCmBase;
            if (null != cm)
            {
                element.Add(new XAttribute("boxVersion", cm.BoxInfo.MajorVersion + "." + cm.BoxInfo.MinorVersion));
                if (null != cm.LicenseTransferRequest)
                    element.Add(new XAttribute("transferRequest", cm.LicenseTransferRequest));
            }
            return element;
        }

        private BindingInfo ReadBinding(XElement element, string computerName)
        {
            BindingTypeCode code;
            // Unknown types give null, which Read skips.
            if (!Enum.TryParse((string)element.Attribute("type"), true, out code))
                return null;

            BindingInfo binding = BindingInfo.Create(code, (string)element.Attribute("hostId"), (string)element.Attribute("name"),
                                                     (string)element.Attribute("description"), computerName, (string)element.Attribute("transferRequest"));
            binding.LoadedFromTransportFileName = fileSpec;
            BindingCmBase cm = binding as BindingCmBase;
            // With no boxVersion, "0.0" is used. For example "6.90" splits into 6 and 90; text
            // with other than two parts leaves BoxInfo as Create set it, and non-numeric parts
            // throw FormatException.
            string[] version = ((string)element.Attribute("boxVersion") ?? "0.0").Split('.');
            if (null != cm && 2 == version.Length)
                cm.BoxInfo = new BoxInfo(Int32.Parse(version[0], CultureInfo.InvariantCulture), Int32.Parse(version[1], CultureInfo.InvariantCulture));
            return binding;
        }

        private static XElement WriteRehost(RehostInfo info)
        {
            // ToXml and FromXml for rehost entries live in TransportFile. A null computer is
            // written as ThisComputer, so it reads back named.
            XElement element = new XElement("Rehost", new XAttribute("technology", info.IsCodeMeter ? "CodeMeter" : "FlexNet"),
                                            new XAttribute("serial", info.SerialNumber ?? ""), new XAttribute("hostId", info.HostID ?? ""),
                                            new XAttribute("product", info.ProductName ?? ""), new XAttribute("version", info.Version ?? ""),
                                            new XAttribute("productVersion", info.ProductVersion ?? ""), new XAttribute("quantity", info.Quantity),
                                            new XAttribute("partialQuantity", info.PartialQuantity), new XAttribute("sedbId", info.SedbId),
                                            new XAttribute("rehostSedbIds", info.RehostSebIds ?? ""), new XAttribute("activationSedbId", info.ActivationSedbId),
                                            new XAttribute("computer", info.ComputerName ?? ThisComputer),
                                            DateAttribute("expiration", info.Expiration));
            // The rehost code and the binding's type and description are written only when
            // present. ReadRehost falls back to Local when there is no type.
            if (null != info.RehostCode)
                element.Add(new XAttribute("code", info.RehostCode));
            if (null != info.Binding)
                element.Add(new XAttribute("bindingType", info.Binding.BindingTypeString), new XAttribute("description", info.Binding.UnformattedDescription));
            return element;
        }

        private RehostInfo ReadRehost(XElement element)
        {
            string computer = (string)element.Attribute("computer");
            // The expiration is passed on as raw text, not through ReadDate.
            string expiration = (string)element.Attribute("expiration");
            // A FlexNet activation written without a binding is bound to its host ID on its computer.
            BindingTypeCode code;
            if (!Enum.TryParse((string)element.Attribute("bindingType"), true, out code))
                code = BindingTypeCode.Local;
            // A binding is always built for a rehost entry, and the hostId attribute becomes its
            // host ID.
            BindingInfo binding = BindingInfo.Create(code, (string)element.Attribute("hostId"), null, (string)element.Attribute("description"), computer, null);
            binding.LoadedFromTransportFileName = fileSpec;

            string serial = (string)element.Attribute("serial");
            string product = (string)element.Attribute("product");
            string version = (string)element.Attribute("version");
            string productVersion = (string)element.Attribute("productVersion");
            string rehostSedbIds = (string)element.Attribute("rehostSedbIds");
            int quantity = (int?)element.Attribute("quantity") ?? 0;
            int partialQuantity = (int?)element.Attribute("partialQuantity") ?? 0;
            uint sedbId = (uint?)element.Attribute("sedbId") ?? 0u;
            uint activationSedbId = (uint?)element.Attribute("activationSedbId") ?? 0u;
            RehostInfo info;
            // Only the exact string CodeMeter selects RehostCm; any other value, or none, gives a
            // FlexNet rehost.
            if ("CodeMeter" == (string)element.Attribute("technology"))
            {
                info = new RehostCm(serial, binding, product, quantity, partialQuantity, expiration, version, productVersion, sedbId,
                                    rehostSedbIds, activationSedbId, computer, this, false);
            }
            else
            {
                info = new RehostFnp(serial, binding, product, quantity, partialQuantity, expiration, version,
                                     productVersion, sedbId, rehostSedbIds, activationSedbId, computer, this, false);
            }
            // Set after construction; a null code means none was written.
            info.RehostCode = (string)element.Attribute("code");
            return info;
        }

        internal static XAttribute DateAttribute(string name, DateTime? date)
        {
            // Returning null lets callers pass the result straight into XElement, which ignores
            // null content, so no attribute is written.
            return (null == date) ? null : new XAttribute(name, date.Value.ToString(DateFormat, CultureInfo.InvariantCulture));
        }

        internal static DateTime? ReadDate(XAttribute attribute)
        {
            // ParseExact throws FormatException unless the text matches yyyy-MM-dd exactly.
            return (null == attribute) ? (DateTime?)null : DateTime.ParseExact(attribute.Value, DateFormat, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
