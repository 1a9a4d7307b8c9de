/*
 * Holds the outcome of one update read from an opened transport file, as listed by the handler's
 * UpdateResults property. Every value is set once in the constructor, and the private setters keep
 * it read-only afterward.
 */
using System.Linq;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// The outcome of one update read from an opened transport file.
    /// </summary>
    public class UpdateResult
    {
        public UpdateResult(string bindingId, string serialNumber, string productName, string productVersion, int quantity, string errorText)
        {
            BindingId = bindingId;
            SerialNumber = serialNumber;
            ProductName = productName;
            ProductVersion = productVersion;
            Quantity = quantity;
            // ErrorText is stored as given, with no check for null or empty.
            ErrorText = errorText;
        }

        public string BindingId { get; private set; }
        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public int Quantity { get; private set; }
        public string ErrorText { get; private set; }
    }
}
