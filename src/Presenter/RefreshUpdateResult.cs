using System.Linq;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// Used by the RefreshUpdateDialog form to read values from a container update receipt file into the 
    /// LVAppsFromServer list view.
    /// </summary>
    public class RefreshUpdateResult
    {
        /// <summary>
        /// Values are stored exactly as passed, with no null or empty checks, and cannot change
        /// after construction.
        /// </summary>
        public RefreshUpdateResult(string bindingId, string serialNumber, string productName, string errorText)
        {
            BindingId = bindingId;
            SerialNumber = serialNumber;
            ProductName = productName;
            ErrorText = errorText;
        }

        public string BindingId { get; private set; }
        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public string ErrorText { get; private set; }
    }
}
