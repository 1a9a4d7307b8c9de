using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;

namespace TorvaZa.SolviTo.FTAManager
{
    /// <summary>
    /// Starts FTA Manager.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Creates the model, the presenter and the main window, joins them, and runs the window.
        /// Arguments of the form "serial:productKey" start the list of activations to get.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The page constructors read the model, so it is set before the main window is built.
            Presenter.Presenter presenter = new Presenter.Presenter();
            presenter.SetModel(CreateModel());

            ActRequestList initialItems = InitialActivationItems(args);
            presenter.SetInitialActivationItems(initialItems);

            // Mono posts every Windows Forms context to the thread that made the first one, so the
            // main thread makes it before the splash screen's thread does.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SplashScreen.ShowSplashScreen();

            FormMain form = new FormMain(presenter, initialItems.Count > 0 ? PageID.GetNewActivations : PageID.Home);
            presenter.SetView(new ViewFacade(form, presenter));

            presenter.dongleChangeThread.IsBackground = true;
            presenter.dongleChangeThread.Start();

            Application.Run(form);
        }

        /// <summary>
        /// The model over the folders named in the program's configuration file, by default under
        /// the common application data folder.
        /// </summary>
        internal static ToolModel CreateModel()
        {
            string common = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "FTAManager");
            string dataFolder = Setting("DataFolder", common);
            return new ToolModel(dataFolder,
                                 Setting("ActivationFolder", Path.Combine(dataFolder, "Activations")),
                                 Setting("HelpFolder", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help")),
                                 ConfigurationManager.AppSettings["ActivationServiceAddress"]);
        }

        private static string Setting(string name, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[name];
            return String.IsNullOrWhiteSpace(value) ? defaultValue : Environment.ExpandEnvironmentVariables(value);
        }

        private static ActRequestList InitialActivationItems(string[] args)
        {
            ActRequestList items = new ActRequestList();
            foreach (string arg in args)
            {
                string[] parts = arg.Split(':');
                if (2 == parts.Length)
                    items.Add(new ActRequest { serial = parts[0], productKey = parts[1] });
            }
            return items;
        }
    }
}
