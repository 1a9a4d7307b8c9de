// Stand-in for FlexNet Publisher: its client library, the licence servers of the search path,
// and this computer's licence service. It gives its version, this computer's host IDs (from the
// machine itself) and the services' status; as a licence server it serves this client no
// features and refuses every borrow and return.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Stubs
{
    /// <summary>
    /// State of a FlexNet licence service.
    /// </summary>
    public enum FlexNetServiceState
    {
        Running,
        Stopped,
        Unreachable
    }

    /// <summary>
    /// Thrown when a FlexNet licence server refuses a request.
    /// </summary>
    public class FlexNetException : Exception
    {
        public FlexNetException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The FlexNet client and this computer's licence service.
    /// </summary>
    public class FlexNetPublisher
    {
        private FlexNetServiceState localService = FlexNetServiceState.Stopped;

        public string Version
        {
            get { return "11.19.0 (stand-in)"; }
        }

        /// <summary>
        /// This computer's host IDs: its host name and the addresses of its Ethernet adapters.
        /// </summary>
        public IList<string> HostIds()
        {
            List<string> ids = new List<string> { "HOSTNAME=" + Dns.GetHostName() };
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                string address = adapter.GetPhysicalAddress().ToString();
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet && 12 == address.Length && address.Any(c => c != '0'))
                    ids.Add(address);
            }
            return ids.Distinct().ToList();
        }

        /// <summary>State of this computer's licence service.</summary>
        public FlexNetServiceState LocalServiceState
        {
            get { return localService; }
        }

        public void StartLocalService()
        {
            localService = FlexNetServiceState.Running;
        }

        /// <summary>Makes the local service reread its activation folders.</summary>
        public void RefreshLocalService()
        {
            localService = FlexNetServiceState.Running;
        }

        /// <summary>State of a licence server of the search path: none answers this stand-in.</summary>
        public FlexNetServiceState ServerState(string server)
        {
            return FlexNetServiceState.Unreachable;
        }

        /// <summary>The features a server serves: none to this client.</summary>
        public IList<string> ServedFeatures(string server)
        {
            return new List<string>();
        }

        /// <summary>Borrows a feature from a server for some hours; refused.</summary>
        public void Borrow(string feature, string version, string server, TimeSpan period)
        {
            throw new FlexNetException(String.Format("The licence server {0} refused to lend {1}.", server, feature));
        }

        /// <summary>Returns a borrowed feature to its server; refused.</summary>
        public void Return(string feature, string server)
        {
            throw new FlexNetException(String.Format("The licence server {0} refused the return of {1}.", server, feature));
        }
    }
}
