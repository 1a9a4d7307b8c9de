using System.Linq;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// Enumerates the status of the last attempted refresh.
    /// </summary>
    public enum RefreshResultCode
    {
        /// <summary>
        /// All activations were refreshed
        /// </summary>
        Success,

        /// <summary>
        /// At least on binding failure occurred but refresh may continue with the rest of the bindings
        /// </summary>
        FailButContinue
    };

    /// <summary>
    /// An encapsulation of a RefreshResultCode and an error message result from the last attempted refresh.
    /// </summary>
    public class RefreshResult
    {
        /// <summary>
        /// A RefreshResult can only be created with a RefreshResultCode and optionally, a message.
        /// The default constructor is deleted.
        /// </summary>
        public RefreshResult(RefreshResultCode code)
        {
            // The error message stays null when this overload is used, so readers of ErrorMessage
            // must allow for null.
            this.code = code;
        }
        public RefreshResult(RefreshResultCode code, string errorMessage)
        {
            this.code = code;
            this.errorMessage = errorMessage;
        }

        /// <summary>
        /// The RefreshResultCode of the last refresh attempt.
        /// </summary>
        public RefreshResultCode Code
        {
            get { return code; }
        }

        /// <summary>
        /// The (optional) error message of the last refresh attempt.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        // Private Data
        private RefreshResultCode code = RefreshResultCode.Success;
        /// <summary>
        /// Left null unless the two-argument constructor is used.
        /// </summary>
        private string errorMessage;
    }
}
