using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// The program as Main joins it (model, presenter, main window, view facade), running on a UI
    /// thread of its own, over a scratch data folder. Tests drive it through Run and answer its
    /// dialogs through WaitForForm.
    /// </summary>
    public sealed class ProgramHarness : IDisposable
    {
        private readonly ManualResetEvent ready = new ManualResetEvent(false);
        private int refreshes;

        /// <param name="activationServiceAddress">The configured web service; null for none (offline pages)</param>
        public ProgramHarness(string activationServiceAddress = "http://localhost:1/activation")
        {
            Scratch = new Scratch(activationServiceAddress);
            Marshal.Invoke(new Action(Start));
            Assert.True(ready.WaitOne(60000), "The main window did not open.");
            WaitUntil(() => refreshes > 0, "the first listing of the activations");
        }

        /// <summary>
        /// The one UI thread of the test run. Mono posts every Windows Forms synchronization
        /// context to the thread that made the first one, so all windows live on this thread.
        /// </summary>
        private static Control Marshal
        {
            get
            {
                lock (typeof(ProgramHarness))
                {
                    if (marshal == null)
                    {
                        ManualResetEvent created = new ManualResetEvent(false);
                        Thread thread = new Thread(() =>
                        {
                            Application.EnableVisualStyles();
                            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                            marshal = new Control();
                            marshal.CreateControl();
                            created.Set();
                            Application.Run();
                        });
                        thread.IsBackground = true;
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        created.WaitOne();
                    }
                    return marshal;
                }
            }
        }

        private static Control marshal;

        public Scratch Scratch { get; private set; }

        /// <summary>Exceptions the window's event handlers let through.</summary>
        public System.Collections.Concurrent.ConcurrentBag<Exception> Errors { get; } = new System.Collections.Concurrent.ConcurrentBag<Exception>();
        internal Presenter Presenter { get; private set; }
        public FormMain Form { get; private set; }

        private void Start()
        {
            Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
            Presenter = new Presenter();
            Presenter.SetModel(Scratch.Model);
            Form = new FormMain(Presenter, PageID.Home);
            Presenter.SetView(new ViewFacade(Form, Presenter));
            Presenter.dongleChangeThread.IsBackground = true;
            Presenter.dongleChangeThread.Start();
            NotificationCenter.AddObserver(OnFeatureListRefreshEnd, "FeatureListRefreshEnd");
            Form.Shown += delegate { ready.Set(); };
            Form.Show();
        }

        private void OnFeatureListRefreshEnd(object sender, NotificationEventArgs e)
        {
            Interlocked.Increment(ref refreshes);
        }

        /// <summary>Lists the activations again, as the Refresh button does, and waits for the list.</summary>
        public void RefreshFeatures()
        {
            int before = refreshes;
            Run(() => Presenter.OnFeatureRefreshRequested());
            WaitUntil(() => refreshes > before, "the activations to be listed");
        }

        /// <summary>Runs on the UI thread and waits for the result.</summary>
        public T Run<T>(Func<T> action)
        {
            if (!Form.InvokeRequired)
                return action();

            IAsyncResult result = Form.BeginInvoke(action);
            Assert.True(result.AsyncWaitHandle.WaitOne(60000), "The UI thread did not answer." + String.Join("\n", Errors));
            return (T)Form.EndInvoke(result);
        }

        public void Run(Action action)
        {
            Run<object>(() => { action(); return null; });
        }

        /// <summary>Starts on the UI thread without waiting (for calls that show modal dialogs).</summary>
        public IAsyncResult Begin(Action action)
        {
            return Form.BeginInvoke(action);
        }

        public void End(IAsyncResult result)
        {
            Assert.True(result.AsyncWaitHandle.WaitOne(60000), "The call did not end.");
            Form.EndInvoke(result);
        }

        /// <summary>The one control of a type (and name) in the main window.</summary>
        public T Page<T>(string name = null) where T : Control
        {
            return Run(() => Form.Controls.Find(name ?? typeof(T).Name, true).OfType<T>().Single());
        }

        /// <summary>Navigates as a page or link does, and waits for pending work on the UI thread.</summary>
        public void Navigate(PageID pageID)
        {
            Run(() => Presenter.OnNavigationRequest(pageID));
        }

        /// <summary>A grid of a page, by name.</summary>
        public DataGridView Grid(Control page, string name)
        {
            return Run(() => page.Controls.Find(name, true).OfType<DataGridView>().Single());
        }

        /// <summary>Types text into a grid cell as a user does: edit, type, leave.</summary>
        /// <param name="leaveTo">A column to move to afterwards, as Tab does, which validates the cell</param>
        public void Type(DataGridView grid, int row, string column, string text, string leaveTo = null)
        {
            Run(() =>
            {
                grid.CurrentCell = grid.Rows[row].Cells[column];
                grid.BeginEdit(true);
                grid.EditingControl.Text = text;
                grid.EndEdit();
                if (leaveTo != null)
                    grid.CurrentCell = grid.Rows[row].Cells[leaveTo];
            });
        }

        /// <summary>
        /// Clicks Next of the wizard holding the page, and hands the dialog that this opens to
        /// answer; returns what answer returns once Next is done.
        /// </summary>
        public T Next<T>(Control page, Func<T> answer)
        {
            Button next = Run(() => page.Parent.Parent.Parent.Controls.Find("buttonNext", true).OfType<Button>().Single());
            IAsyncResult click = Begin(() => next.PerformClick());
            T result = answer();
            End(click);
            return result;
        }

        /// <summary>Clicks Next of the wizard holding the page and waits for it.</summary>
        public void Next(Control page)
        {
            Next<object>(page, () => null);
        }

        /// <summary>The page the window shows.</summary>
        public PageBase LeafPage
        {
            get { return Run(() => Form.Controls.Find("tabPageControl", true).OfType<PageBase>().Single().GetLeafPage); }
        }

        public PageID Leaf
        {
            get { return LeafPage.GetPageID; }
        }

        /// <summary>Sets a control's text, as typing does.</summary>
        public void SetText(Control page, string name, string text)
        {
            Run(() => page.Controls.Find(name, true).Single().Text = text);
        }

        /// <summary>Checks a radio button or check box, as a click does.</summary>
        public void Check(Control page, string name, bool value = true)
        {
            Run(() =>
            {
                Control control = page.Controls.Find(name, true).Single();
                if (control is RadioButton)
                    ((RadioButton)control).Checked = value;
                else
                    ((CheckBox)control).Checked = value;
            });
        }

        /// <summary>Ticks (or sets) a cell of the rows that match.</summary>
        public void SetCells(DataGridView grid, string column, object value, Func<DataGridViewRow, bool> match = null)
        {
            Run(() =>
            {
                foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(r => match == null || match(r)).ToList())
                    row.Cells[column].Value = value;
            });
        }

        /// <summary>The values of a grid column, row by row.</summary>
        public string[] Column(DataGridView grid, string column)
        {
            return Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray());
        }

        /// <summary>Clicks a link label (which may open a dialog, so this does not wait).</summary>
        public IAsyncResult ClickLink(Control page, string name)
        {
            LinkLabel link = Run(() => page.Controls.Find(name, true).OfType<LinkLabel>().Single());
            return Begin(() => typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }));
        }

        /// <summary>Clicks a button that may open a dialog, without waiting.</summary>
        public IAsyncResult BeginClick(Control page, string name)
        {
            Button button = Run(() => page.Controls.Find(name, true).OfType<Button>().Single());
            return Begin(() => button.PerformClick());
        }

        /// <summary>Clicks a cell's content, as the mouse does on a link cell.</summary>
        public IAsyncResult ClickCell(DataGridView grid, int row, string column)
        {
            return Begin(() => typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                                   .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[column].Index, row) }));
        }

        /// <summary>The errors a page's error provider shows on the named controls.</summary>
        public string ErrorsShown(Control page, params string[] names)
        {
            return Run(() =>
            {
                ErrorProvider provider = (ErrorProvider)page.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                                                 .Single(f => f.FieldType == typeof(ErrorProvider)).GetValue(page);
                return String.Join("\n", names.Select(n => provider.GetError(page.Controls.Find(n, true).Single())).Where(e => !String.IsNullOrEmpty(e)));
            });
        }

        /// <summary>Waits for an open form other than the main window that satisfies match.</summary>
        public Form WaitForForm(Func<Form, bool> match)
        {
            Form found = null;
            WaitUntil(() => (found = Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && match(f)))) != null, "a dialog");
            return found;
        }

        /// <summary>
        /// Waits for a dialog that match picks to show text, clicks one of its buttons, and returns
        /// the texts it showed.
        /// </summary>
        public string Answer(Func<Form, bool> match, string text, string button)
        {
            Form dialog = WaitForForm(match);
            WaitUntil(() => Texts(dialog).Contains(text), "\"" + text + "\"");
            string shown = Texts(dialog);
            Click(dialog, button);
            return shown;
        }

        /// <summary>Clicks the button with the given text (or name) on a form.</summary>
        public void Click(Control form, string textOrName)
        {
            Run(() => form.Controls.Find(textOrName, true).OfType<Button>().Concat(AllButtons(form).Where(b => b.Text == textOrName)).First().PerformClick());
        }

        /// <summary>The text of every label and text box on a form.</summary>
        public string Texts(Control control)
        {
            return Run(() =>
            {
                // A message box draws its text itself (on Mono it keeps it in a field).
                System.Reflection.FieldInfo message = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                return String.Join("\n", new[] { control.Text, message == null ? null : (string)message.GetValue(control) }
                                              .Concat(All(control).Where(c => c is Label || c is TextBoxBase).Select(c => c.Text)));
            });
        }

        public void WaitUntil(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what + "." + String.Join("\n", Errors));
                Thread.Sleep(50);
            }
        }

        private static System.Collections.Generic.IEnumerable<Button> AllButtons(Control control)
        {
            return All(control).OfType<Button>();
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        public void Dispose()
        {
            // The notification center outlives the window: its pages stop observing, so that the
            // next test's window is the only one told.
            Run(() =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
                    dialog.Dispose();
                foreach (Control control in All(Form))
                    NotificationCenter.RemoveObserver(control);
                NotificationCenter.RemoveObserver(Form);
                NotificationCenter.RemoveObserver(Presenter);
                NotificationCenter.RemoveObserver(this);
                Form.Close();
                Form.Dispose();
            });
            Scratch.Dispose();
        }
    }
}
