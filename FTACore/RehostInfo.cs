using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Stubs;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// An activation that can be rehosted (given back so it can be activated on another computer)
    /// or refreshed.
    /// </summary>
    public abstract class RehostInfo
    {
        protected RehostInfo(string serialNumber, BindingInfo binding, string hostId, string productName, int quantity, int partialQuantity,
                             string expiration, string version, string productVersion, uint sedbId, string rehostSedbIds,
                             uint activationSedbId, string computerName, TransportFile transport, bool isLocal)
        {
            SerialNumber = serialNumber;
            Binding = binding;
            HostID = (null != binding) ? binding.HostID : (hostId ?? String.Empty);
            ProductName = productName;
            Quantity = quantity;
            PartialQuantity = partialQuantity;
            Expiration = FeatureInfo.ParseExpiry(expiration);
            Version = version;
            ProductVersion = productVersion;
            SedbId = sedbId;
            RehostSebIds = rehostSedbIds ?? String.Empty;
            ActivationSedbId = activationSedbId;
            ComputerName = computerName;
            Transport = transport;
            IsLocal = isLocal;
        }

        #region Properties

        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public string Version { get; private set; }
        public string HostID { get; private set; }
        public BindingInfo Binding { get; private set; }
        public int Quantity { get; private set; }
        public int PartialQuantity { get; set; }
        public DateTime? Expiration { get; private set; }
        public uint SedbId { get; private set; }
        public string RehostSebIds { get; private set; }
        public uint ActivationSedbId { get; private set; }
        public string ComputerName { get; private set; }

        /// <summary>The transport file the activation came from; null for this computer's own.</summary>
        public TransportFile Transport { get; private set; }

        public string Error { get; set; }
        public string RehostCode { get; internal set; }

        public abstract bool IsCodeMeter { get; }

        public bool IsFlexNet
        {
            get { return !IsCodeMeter; }
        }

        /// <summary>True for this computer's own activations.</summary>
        public bool IsLocal { get; private set; }

        /// <summary>True for activations read from another computer's transport file.</summary>
        public bool IsImported
        {
            get { return !IsLocal && null != Transport; }
        }

        /// <summary>True once the activation is deleted from this computer.</summary>
        public bool IsDeleted { get; protected set; }

        /// <summary>Number of activations the rehost gives back.</summary>
        internal int QuantityToRehost
        {
            get { return (PartialQuantity > 0 && PartialQuantity < Quantity) ? PartialQuantity : Quantity; }
        }

        #endregion

        #region Methods

        internal void AdjustQuantity(int quantity)
        {
            Quantity = quantity;
        }

        public bool IsExpired()
        {
            return FeatureInfo.IsPast(Expiration);
        }

        /// <summary>
        /// Computes the rehost code: the proof, given to the vendor, that these activations are
        /// given back. It is a digest of what was given back, in five groups of five characters.
        /// </summary>
        public void GenerateRehostCode()
        {
            string text = String.Join("|", SerialNumber, HostID, ProductVersion, Version, QuantityToRehost.ToString(CultureInfo.InvariantCulture), RehostSebIds).ToUpperInvariant();
            byte[] digest;
            using (SHA1 sha = SHA1.Create())
            {
                digest = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            }

            const string alphabet = "0123456789ABCDEFGHJKLMNPQRTUVWXY";
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < 25; i++)
            {
                if (i > 0 && 0 == i % 5)
                    code.Append('-');
                code.Append(alphabet[digest[i % digest.Length] % alphabet.Length]);
            }
            RehostCode = code.ToString();
        }

        /// <summary>
        /// Deletes the activation from the activation files in the given folders.
        /// </summary>
        public abstract void DeleteFromActivationFiles(List<string> activationPaths);

        public void LogAuditSuccess()
        {
            Tracer.TraceAudit("Rehost {0} {1} x{2} from {3}, code {4}", SerialNumber, ProductName, QuantityToRehost, HostID, RehostCode);
        }

        public void UserCancel()
        {
            Error = CoreStrings.UserCanceled;
        }

        #endregion
    }

    /// <summary>
    /// A CodeMeter activation (licence in a container).
    /// </summary>
    public class RehostCm : RehostInfo
    {
        public RehostCm(string serialNumber, BindingInfo binding, string productName, int quantity, int partialQuantity, string expiration,
                        string version, string productVersion, uint sedbId, string rehostSedbIds, uint activationSedbId,
                        string computerName, TransportFile transport, bool isLocal)
            : base(serialNumber, binding, null, productName, quantity, partialQuantity, expiration, version, productVersion, sedbId,
                   rehostSedbIds, activationSedbId, computerName, transport, isLocal)
        {
        }

        public override bool IsCodeMeter
        {
            get { return true; }
        }

        /// <summary>
        /// A CodeMeter licence lives in its container, not in activation files: the container
        /// gives it up through a licence transfer.
        /// </summary>
        public override void DeleteFromActivationFiles(List<string> activationPaths)
        {
            try
            {
                CodeMeterRuntime.Current.Transfer("rehost", HostID, null);
                IsDeleted = true;
            }
            catch (CodeMeterException ex)
            {
                Error = ex.Message;
            }
        }
    }

    /// <summary>
    /// A FlexNet activation (lines of an activation file).
    /// </summary>
    public class RehostFnp : RehostInfo
    {
        public RehostFnp(string serialNumber, BindingInfo binding, string productName, int quantity, int partialQuantity, string expiration,
                         string version, string productVersion, uint sedbId, string rehostSedbIds, uint activationSedbId,
                         string computerName, TransportFile transport, bool isLocal)
            : base(serialNumber, binding, null, productName, quantity, partialQuantity, expiration, version, productVersion, sedbId,
                   rehostSedbIds, activationSedbId, computerName, transport, isLocal)
        {
        }

        public RehostFnp(string serialNumber, string hostId, string productName, int quantity, int partialQuantity, string expiration,
                         string version, string productVersion, uint sedbId, string rehostSedbIds, uint activationSedbId,
                         string computerName, TransportFile transport, bool isLocal)
            : base(serialNumber, null, hostId, productName, quantity, partialQuantity, expiration, version, productVersion, sedbId,
                   rehostSedbIds, activationSedbId, computerName, transport, isLocal)
        {
        }

        public RehostFnp(string serialNumber, string hostId, string productName, int quantity, int partialQuantity, string expiration,
                         string version, string productVersion, string rehostSedbIds, bool isLocal)
            : this(serialNumber, hostId, productName, quantity, partialQuantity, expiration, version, productVersion, 0u, rehostSedbIds, 0u,
                   null, null, isLocal)
        {
        }

        /// <summary>The activation file line this activation was read from, if known.</summary>
        internal LicenseLine Line { get; set; }

        public override bool IsCodeMeter
        {
            get { return false; }
        }

        /// <summary>
        /// Deletes the activation's line (or, for a partial rehost, lowers its count). Without a
        /// known line, every line of the serial number bound to the host ID is deleted.
        /// </summary>
        public override void DeleteFromActivationFiles(List<string> activationPaths)
        {
            int found = 0;
            try
            {
                foreach (LicenseFile file in LicenseFile.ReadAll(activationPaths))
                {
                    int foundBefore = found;
                    foreach (LicenseLine line in file.Lines.ToList())
                    {
                        bool match = (null != Line) ? line.SameAs(Line)
                                                    : (line.SerialNumber == SerialNumber && line.IsBoundTo(HostID));
                        if (!match)
                            continue;

                        found++;
                        if (null != Line && line.Count > 0 && QuantityToRehost < line.Count)
                            line.Count -= QuantityToRehost;
                        else
                            file.Lines.Remove(line);
                    }
                    // Only a file the activation was in is written (or, left empty, deleted).
                    if (found > foundBefore)
                        file.Save();
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return;
            }

            if (0 == found)
            {
                Error = String.Format(CoreStrings.ActivationNotFound, SerialNumber, HostID);
                return;
            }
            IsDeleted = true;
        }
    }

    /// <summary>
    /// Rehost list.
    /// </summary>
    public class RehostList : List<RehostInfo>
    {
        public void Add(IEnumerable<RehostInfo> items)
        {
            AddRange(items);
        }
    }

    /// <summary>
    /// A receipt: proof from the other computer that a rehosted activation arrived, to be given
    /// to the vendor.
    /// </summary>
    public class RehostReceipt
    {
        public RehostReceipt(string serialNumber, string productName, string productVersion, uint sedbId, uint activationSedbId,
                             string rehostSedbIds, int quantity, DateTime? expiration, bool isSent, BindingInfo binding, TransportFile transport)
        {
            SerialNumber = serialNumber;
            ProductName = productName;
            ProductVersion = productVersion;
            SedbId = sedbId;
            ActivationSedbId = activationSedbId;
            RehostSedbIds = rehostSedbIds;
            Quantity = quantity;
            Expiration = expiration;
            IsSent = isSent;
            BindingInfo = binding;
            Transport = transport;
        }

        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public uint SedbId { get; private set; }
        public uint ActivationSedbId { get; private set; }
        public string RehostSedbIds { get; private set; }
        public int Quantity { get; private set; }
        public DateTime? Expiration { get; private set; }
        public bool IsSent { get; internal set; }
        public BindingInfo BindingInfo { get; private set; }
        public TransportFile Transport { get; private set; }
    }

    /// <summary>
    /// An activation to be refreshed (renewed) through the web service.
    /// </summary>
    public class RefreshInfo
    {
        public RefreshInfo(RehostInfo rehostInfo)
        {
            RehostInfo = rehostInfo;
            DisplayOnRefreshable = true;
        }

        public RehostInfo RehostInfo { get; private set; }

        /// <summary>True when the activation is of a kind that is refreshed (it is listed).</summary>
        public bool DisplayOnRefreshable { get; internal set; }

        /// <summary>The expiration the refresh gives; null when it gives none.</summary>
        public DateTime? ExpirationDate { get; internal set; }

        public void LogAudit()
        {
            Tracer.TraceAudit("Refresh {0} {1} on {2}: {3}", RehostInfo.SerialNumber, RehostInfo.ProductName, RehostInfo.HostID,
                              String.IsNullOrEmpty(RehostInfo.Error) ? "ok" : RehostInfo.Error);
        }

        /// <summary>
        /// The user has seen that this activation was renewed automatically.
        /// </summary>
        public void AcknowledgeRenewal()
        {
            AppPreference.SharedInstance.RemoveAutoRenewalNotification(RehostInfo.SerialNumber);
        }
    }

    /// <summary>
    /// Refresh list.
    /// </summary>
    public class RefreshList : List<RefreshInfo>
    {
        public void Add(IEnumerable<RefreshInfo> items)
        {
            AddRange(items);
        }
    }
}
