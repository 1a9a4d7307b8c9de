using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace FTAManager.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The built program, started as the README says (Main shows the splash screen first),
        /// over a scratch folder: the model's events reach the main window after the splash closes.
        /// </summary>
        [Fact]
        public void StartedThroughMainTheModelsEventsReachTheMainWindow()
        {
            using (Scratch scratch = new Scratch())
            {
                string built = AppDomain.CurrentDomain.BaseDirectory;
                string app = Path.Combine(scratch.Folder, "app");
                Directory.CreateDirectory(app);
                foreach (string file in Directory.GetFiles(built))
                    File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
                string config = Path.Combine(app, "FTAManager.exe.config");
                File.WriteAllText(config, File.ReadAllText(config)
                                              .Replace("key=\"DataFolder\" value=\"\"", "key=\"DataFolder\" value=\"" + Path.Combine(scratch.Folder, "data") + "\"")
                                              .Replace("key=\"ActivationFolder\" value=\"\"", "key=\"ActivationFolder\" value=\"" + scratch.Activations + "\""));
                scratch.Write(scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN100"));

                using (Process program = Process.Start(new ProcessStartInfo("mono", "FTAManager.exe") { WorkingDirectory = app, UseShellExecute = false }))
                {
                    try
                    {
                        // The presenter posts this notification, which nothing observes and so is
                        // logged, when the model's listing of the activations has ended.
                        string log = Path.Combine(scratch.Folder, "data", "FTAManager.log");
                        DateTime end = DateTime.Now.AddSeconds(60);
                        while (!(File.Exists(log) && File.ReadAllText(log).Contains("\"BorrowListRefreshEnd\"")))
                        {
                            Assert.True(DateTime.Now < end, "The model's events did not arrive.");
                            Thread.Sleep(200);
                        }
                    }
                    finally
                    {
                        if (!program.HasExited)
                            program.Kill();
                    }
                }
            }
        }
    }
}
