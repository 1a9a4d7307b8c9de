// Stand-in for the vendor's activation web service (the "Licensing Server"): querying serial
// numbers and product keys, retrieving activations, rehosting, refreshing, rehost receipts.
// That service is a licence server and cannot be had here, so this stand-in refuses every
// request with a message; it grants nothing.
using System;
using System.Collections.Generic;

namespace Stubs
{
    /// <summary>
    /// Thrown when the activation web service refuses a request.
    /// </summary>
    public class ActivationServiceException : Exception
    {
        public ActivationServiceException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The activation web service at a configured address.
    /// </summary>
    public class ActivationService
    {
        public ActivationService(string address)
        {
            Address = address;
        }

        /// <summary>Address of the service, as configured.</summary>
        public string Address { get; private set; }

        /// <summary>
        /// Sends one request ("query", "retrieve", "rehost", "refresh", ...) with its values.
        /// This stand-in refuses every request.
        /// </summary>
        public IDictionary<string, string> Call(string operation, IDictionary<string, string> values)
        {
            throw new ActivationServiceException(String.Format("The licensing server at {0} refused the {1} request.", Address, operation));
        }
    }
}
