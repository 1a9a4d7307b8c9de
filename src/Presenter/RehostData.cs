using TorvaZa.SolviTo.FTACore;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// Simple data holder class used by IUHRehostDataRetrieved to report.
    /// </summary>
    public sealed class RehostData
    {
        /// <summary>
        /// Constructor to populate the RehostData items
        /// </summary>
        /// <param name="rehostItems">Rehost list</param>
        /// <param name="receiptItems">Receipt items list</param>
        /// <param name="bindingItems">The list of node-locked bindings - for rehost purposes.</param>
        /// <param name="transport">The transport object that records the source of the items.</param>
        public RehostData(RehostList rehostItems, IEnumerable<ReceiptInfo> receiptItems, BindingCollection bindingItems, TransportFile transport)
        {
            // The rehost list is stored as the enumerable itself, not copied.
            RehostItems = rehostItems;
            ReceiptItems = receiptItems;
            // Only the default enumerable of the binding collection is kept; bindingItems must not
            // be null or this throws.
            BindingItems = bindingItems.DefaultEnumerator;
            Transport = transport;
        }

        /// <summary>
        /// Get the list of rehost receipts
        /// </summary>
        public IEnumerable<RehostReceipt> BuildRehostReceiptsFromData()
        {
            IList<RehostReceipt> receipts = new List<RehostReceipt>();
            foreach (ReceiptInfo receiptInfo in ReceiptItems)
            {
                // A CodeMeter binding matches when the receipt's binding id contains its host id,
                // so a partial match is enough and the first one found wins. Ids of the form
                // "prefix-HOSTID" match the host id "HOSTID".
                BindingInfo binding = BindingItems.FirstOrDefault(bnd => null != bnd.AsCodeMeter && receiptInfo.BindingId.Contains(bnd.AsCodeMeter.HostID));
                if (null == binding)
                {
                    // FlexNet bindings need an exact match with the receipt's binding id, and are
                    // tried only when no CodeMeter binding matched.
                    binding = BindingItems.FirstOrDefault(bnd => null != bnd.AsFlexNet && bnd.AsFlexNet.HostID == receiptInfo.BindingId);
                    if (null != binding)
                        binding = binding.AsFlexNet;
                }
                else
                    binding = binding.AsCodeMeter;

                // Receipts with no matching binding are dropped without any error, so the result
                // can be shorter than ReceiptItems or empty.
                if (null != binding)
                    foreach (ContainerUpdateDetail detail in receiptInfo.Details)
                        receipts.Add(new RehostReceipt(detail.SerialNumber, detail.ProductName, detail.ProductVersion, detail.SedbId, detail.ActivationSedbId, detail.RehostSedbIds, detail.Quantity, detail.Expiration, false, binding, this.Transport));
            }
            // The result is a new list on every call; the last argument sets every receipt to
            // false.
            return receipts;
        }

        // Public Data
        /// <summary>
        /// The list of RehoseInfo items - for rehost purposes.
        /// </summary>
        public IEnumerable<RehostInfo> RehostItems;

        /// <summary>
        /// The list of ReceiptInfo items - for rehost purposes.
        /// </summary>
        public IEnumerable<ReceiptInfo> ReceiptItems;

        /// <summary>
        /// The list of node-locked bindings - for rehost purposes.
        /// </summary>
        public IEnumerable<BindingInfo> BindingItems;

        /// <summary>
        /// The transport object that records the source of the items.
        /// </summary>
        public TransportFile Transport;
    }
}
