using System;
using System.Collections.Generic;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// Outcome of an activation request.
    /// </summary>
    public enum eActReqSuccess
    {
        /// <summary>The query of the serial number and product key failed (or was not made).</summary>
        QueryFailure,
        /// <summary>The query succeeded.</summary>
        success,
        Succeeded = success,
        /// <summary>The activations could not be retrieved.</summary>
        Failure,
        /// <summary>The activations were retrieved.</summary>
        retrieved,
        GotIt = retrieved
    }

    /// <summary>
    /// Licensing technologies a product version can be delivered in.
    /// </summary>
    [Flags]
    public enum TechSupportedFlags
    {
        None = 0,
        FlexNet = 1,
        FLEXnet = FlexNet,
        CodeMeter = 2,
        Csf = 4,
        Swarms = 8
    }

    /// <summary>
    /// The activation web service's terms.
    /// </summary>
    public class LicensingService
    {
        /// <summary>
        /// Kind of licence a product version is sold as.
        /// </summary>
        public enum eLicenseType
        {
            Unknown,
            /// <summary>Node-locked: one computer.</summary>
            Node,
            /// <summary>Counted (floating): served to a number of users.</summary>
            Counted
        }
    }

    /// <summary>
    /// A product version an activation request can be fulfilled with.
    /// </summary>
    public class ProductVersionItem
    {
        public ProductVersionItem(string productVersion, TechSupportedFlags techSupported, LicensingService.eLicenseType licenseType)
        {
            ProductVersion = productVersion;
            TechSupported = techSupported;
            LicenseType = licenseType;
        }

        public string ProductVersion { get; private set; }
        public TechSupportedFlags TechSupported { get; private set; }
        public LicensingService.eLicenseType LicenseType { get; private set; }

        public string LicenseTypeAsLocalizedString
        {
            get
            {
                switch (LicenseType)
                {
                    case LicensingService.eLicenseType.Node:
                        return CoreStrings.LicenseTypeNode;
                    case LicensingService.eLicenseType.Counted:
                        return CoreStrings.LicenseTypeCounted;
                    default:
                        return CoreStrings.LicenseTypeUnknown;
                }
            }
        }
    }

    /// <summary>
    /// Whether the web service acknowledged the delivery of retrieved activations.
    /// </summary>
    public class AcknowledgeStatus
    {
        public AcknowledgeStatus(bool success, string[] errorMessages)
        {
            Success = success;
            ErrorMessages = errorMessages ?? new string[0];
        }

        public bool Success { get; private set; }
        public string[] ErrorMessages { get; private set; }
    }

    /// <summary>
    /// One activation request: a serial number and product key, what the web service says of it,
    /// and where its activations go.
    /// </summary>
    public class ActRequest
    {
        public string serial { get; set; }
        public string productKey { get; set; }

        /// <summary>Product description from the query.</summary>
        public string productDesc { get; internal set; }

        /// <summary>Number of activations to retrieve.</summary>
        public int numberRequest { get; set; }

        /// <summary>Number of activations left, from the query.</summary>
        public int numberAvail { get; internal set; }

        public string queryErrorMessage { get; set; }
        public eActReqSuccess success { get; internal set; }

        /// <summary>The binding the activations are bound to.</summary>
        public BindingInfo HostID { get; set; }

        /// <summary>The binding's host ID text; null when no binding is chosen.</summary>
        public string hostid
        {
            get { return (null == HostID) ? null : HostID.HostID; }
        }

        public BindingInfo bindingInfo
        {
            get { return HostID; }
        }

        /// <summary>Destination folder, or PathElementLocal.Default for this computer.</summary>
        public string Destination { get; set; }

        /// <summary>The activation file written for the request.</summary>
        public string filename { get; internal set; }

        public IEnumerable<ProductVersionItem> ProductVersionItems { get; internal set; }
        public ProductVersionItem SelectedProductVersionItem { get; set; }
        public AcknowledgeStatus acknowledgeStatus { get; internal set; }
    }

    /// <summary>
    /// A list of activation requests.
    /// </summary>
    public class ActRequestList : List<ActRequest>
    {
    }
}
