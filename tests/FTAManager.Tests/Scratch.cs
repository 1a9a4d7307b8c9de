/*
 * Builds a throwaway data folder with a ToolModel over it for each test, and offers helpers that
 * write activation and container files into it. Dispose deletes the folder afterwards.
 */
using System;
using System.IO;
using System.Net;
using TorvaZa.SolviTo.FTACore;
using Xunit;

// The model keeps its folders in process-wide settings, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTAManager.Tests
{
    /// <summary>
    /// A scratch data folder with the model over it.
    /// </summary>
    public sealed class Scratch : IDisposable
    {
        public Scratch(string activationServiceAddress = "http://localhost:1/activation")
        {
            // The "N" format gives 32 hex digits without hyphens, so each Scratch gets its own
            // folder under the temp path.
            Folder = Path.Combine(Path.GetTempPath(), "ftam-" + Guid.NewGuid().ToString("N"));
            Activations = Path.Combine(Folder, "Activations");
            Model = new ToolModel(Path.Combine(Folder, "data"), Activations, Path.Combine(Folder, "help"), activationServiceAddress);
        }

        public string Folder { get; private set; }
        public string Activations { get; private set; }
        public ToolModel Model { get; private set; }

        public static string ThisHost
        {
            // Gives a HOSTNAME host id for the machine running the tests, to pass to Feature.
            get { return "HOSTNAME=" + Dns.GetHostName(); }
        }

        /// <summary>A FlexNet activation line.</summary>
        public static string Feature(string name, string hostId, string serial, string count = "uncounted", string expiry = "permanent", string extra = "")
        {
            // For example, Feature("cad", "ANY", "42") gives FEATURE cad vendor 1.0 permanent
            // uncounted HOSTID=ANY SN=42 NOTICE="Product cad"  SIGN=0, with two spaces where extra
            // is empty.
            return String.Format("FEATURE {0} vendor 1.0 {1} {2} HOSTID={3} SN={4} NOTICE=\"Product {0}\" {5} SIGN=0", name, expiry, count, hostId, serial, extra);
        }

        public string Write(string folder, string fileName, params string[] lines)
        {
            // Creating an existing folder does nothing, and WriteAllLines replaces any file
            // already at that path.
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>Lists CodeMeter containers for the CodeMeter stand-in.</summary>
        public void Containers(string xml)
        {
            File.WriteAllText(Path.Combine(Folder, "data", "CodeMeterContainers.xml"), "<Containers>" + xml + "</Containers>");
            // The reset comes after the write, so nothing cached from an earlier list carries
            // over.
            Model.ResetBindingCache();
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
