using System.Linq;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    /// <summary>
    /// Enumerates the status of the last attempted rehost.
    /// </summary>
    public enum RehostResultCode
    {
        /// <summary>
        /// All activations were rehosted
        /// </summary>
        Success,

        /// <summary>
        /// The rehost failed and may be retried
        /// </summary>
        FailAndRetry,

        /// <summary>
        /// At least one failure occurred but rehost may continue with the rest of the items
        /// </summary>
        FailButContinue
    };

    /// <summary>
    /// An encapsulation of a RehostResultCode and an error message result from the last attempted rehost.
    /// </summary>
    public class RehostResult
    {
        /// <summary>
        /// A RehostResult can only be created with a RehostResultCode and optionally, a message.
        /// </summary>
        public RehostResult(RehostResultCode code)
        {
            // The error message stays null with this overload; callers that show ErrorMessage must
            // allow for null.
            this.code = code;
        }
        public RehostResult(RehostResultCode code, string errorMessage)
        {
            this.code = code;
            this.errorMessage = errorMessage;
        }

        /// <summary>
        /// The RehostResultCode of the last rehost attempt.
        /// </summary>
        public RehostResultCode Code
        {
            get { return code; }
        }

        /// <summary>
        /// The (optional) error message of the last rehost attempt.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        // Private Data
        private RehostResultCode code;
        /// <summary>
        /// Left null unless the two-argument constructor is used.
        /// </summary>
        private string errorMessage;
    }
}
