/*
 * Shows a borderless, topmost splash form with a marquee progress bar on its own background STA
 * thread, so it keeps animating while the main thread starts up. The single instance and its
 * thread are held in static fields shared by both threads. ShowSplashScreen starts it and blocks
 * until its window handle exists; ThreadSafeClose may be called from any thread and moves the
 * close onto the splash thread. A timer closes it if nothing else does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class SplashScreen : Form
    {
        private static SplashScreen splashScreen = null;
        private static Thread splashThread = null;
        int maxMillisecondsToDisplay;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label1;

        public SplashScreen(int maxSecondsToDisplay)
        {
            // Seconds become timer milliseconds: ShowForm passes 120, giving an interval of
            // 120000.
            this.maxMillisecondsToDisplay = maxSecondsToDisplay * 1000;
            InitializeComponent();
        }


        public static void ShowSplashScreen()
        {
            // A second call while a splash is showing does nothing.
            if (splashScreen != null)
                return;

            // Create progress indicator as a separate thread
            splashThread = new Thread(new ThreadStart(ShowForm));
            // Background so it cannot keep the process alive; STA because it runs a Windows Forms
            // message loop.
            splashThread.IsBackground = true;
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();

            // Wait for the form and its handle to be created before returning back to caller, so
            // that a close from another thread is passed to the splash thread.
            SpinWait.SpinUntil(() => splashScreen != null && splashScreen.IsHandleCreated);
        }

        private static void ShowForm()
        {
            splashScreen = new SplashScreen(120);
            // Runs a message loop on the splash thread until the form closes.
            Application.Run(splashScreen);
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            timer.Interval = this.maxMillisecondsToDisplay;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            this.CloseSplash();
        }

        private void CloseSplash()
        {
            if (null == splashScreen)
                return;

            this.timer.Stop();
            this.timer.Dispose();
            this.Close();
            // Clearing both static fields turns further closes into no-ops and lets a later
            // ShowSplashScreen create a new splash.
            splashThread = null;
            splashScreen = null;
        }

        public static void ThreadSafeClose()
        {
            if (null == splashScreen)
                return;
            // From another thread the call is queued onto the splash thread, where InvokeRequired
            // is false and the close runs.
            if (splashScreen.InvokeRequired)
            {
                splashScreen.BeginInvoke(new Action(ThreadSafeClose));
                return;
            }

            splashScreen.CloseSplash();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // SplashScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.ResumeLayout(false);
        }
    }
}
