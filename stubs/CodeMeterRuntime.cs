// Stand-in for the CodeMeter runtime: its containers (computer containers and dongles) and the
// licences in them, licence transfer, update files, the network server and WebAdmin. A device
// and a licence server, so it reports the containers and licences that a plain XML file lists
// (none when the file is absent) and refuses every licence transfer, receipt and update import.
// Making a transfer request or a return context for a container grants nothing, so both are answered.
//
// The container list file:
// <Containers>
//   <Container serial="3-1234567" type="CodeMeterDongle" name="" description="CmStick" boxVersion="6.90">
//     <License feature="CAD" product="CAD Suite" productVersion="2024" version="1.0" serialNumber="A1B2C3D4E5"
//              quantity="5" inUse="1" borrowHours="72" expiry="2027-12-31" start="2024-01-01" underrun="0"
//              borrowedFrom="" borrowStart="" borrowEnd="" parent="">
//       <Use user="ann" computer="PC1" quantity="1" start="2026-01-01T08:00:00" end="" borrowed="false" />
//     </License>
//   </Container>
// </Containers>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs
{
    /// <summary>
    /// Thrown when the CodeMeter runtime refuses a request.
    /// </summary>
    public class CodeMeterException : Exception
    {
        public CodeMeterException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// An entry of the container list file (a container, a licence or a use of a licence), with
    /// its attributes and the entries it holds.
    /// </summary>
    public class CmEntry
    {
        internal CmEntry(XElement element)
        {
            attributes = element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
            Children = element.Elements().Select(e => new CmEntry(e)).ToList();
        }

        private readonly Dictionary<string, string> attributes;

        /// <summary>Licences of a container, uses of a licence.</summary>
        public IList<CmEntry> Children { get; private set; }

        public string Get(string name)
        {
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }
    }

    /// <summary>
    /// The CodeMeter runtime of this computer.
    /// </summary>
    public class CodeMeterRuntime : IDisposable
    {
        private readonly string containerListFile;
        private readonly Timer watch;
        private DateTime lastWrite;
        private bool networkServerRunning;

        /// <param name="containerListFile">The XML file listing the containers</param>
        public CodeMeterRuntime(string containerListFile)
        {
            this.containerListFile = containerListFile;
            lastWrite = LastWrite();
            watch = new Timer(Poll, null, 2000, 2000);
            Current = this;
        }

        /// <summary>The runtime last started.</summary>
        public static CodeMeterRuntime Current { get; private set; }

        /// <summary>Raised (off the UI thread) when a container arrives, goes or changes.</summary>
        public event EventHandler ContainersChanged;

        public string Version
        {
            get { return "7.60 (stand-in)"; }
        }

        public int WebAdminPort { get; set; }

        public bool NetworkServerRunning
        {
            get { return networkServerRunning; }
        }

        public IList<CmEntry> Containers()
        {
            if (!File.Exists(containerListFile))
                return new List<CmEntry>();

            return XDocument.Load(containerListFile).Root.Elements("Container").Select(c => new CmEntry(c)).ToList();
        }

        /// <summary>
        /// The container's licence transfer request: what it is and when it asked, as Base64 text.
        /// </summary>
        public string TransferRequest(string containerSerial)
        {
            string request = String.Format("CmTransferRequest;container={0};time={1:o}", containerSerial, DateTime.UtcNow);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(request));
        }

        /// <summary>
        /// The container's return context for a borrowed licence, a request to give it back.
        /// </summary>
        public byte[] ReturnContext(string containerSerial)
        {
            return Encoding.UTF8.GetBytes(String.Format("CmReturnContext;container={0};time={1:o}", containerSerial, DateTime.UtcNow));
        }

        /// <summary>
        /// A licence transfer, receipt, return or update import; refused.
        /// </summary>
        public byte[] Transfer(string operation, string containerSerial, byte[] data)
        {
            throw new CodeMeterException((null == containerSerial) ? String.Format("The CodeMeter runtime refused the {0}.", operation)
                                                                   : String.Format("The CodeMeter runtime refused the {0} for container {1}.", operation, containerSerial));
        }

        /// <summary>Restarts the network server, serving the LAN or not.</summary>
        public void RestartServer(bool serveOnLan)
        {
            networkServerRunning = serveOnLan;
        }

        public void Dispose()
        {
            watch.Dispose();
        }

        private DateTime LastWrite()
        {
            return File.Exists(containerListFile) ? File.GetLastWriteTimeUtc(containerListFile) : DateTime.MinValue;
        }

        private void Poll(object state)
        {
            DateTime now = LastWrite();
            if (now == lastWrite)
                return;

            lastWrite = now;
            EventHandler handler = ContainersChanged;
            if (null != handler)
                handler(this, EventArgs.Empty);
        }
    }
}
