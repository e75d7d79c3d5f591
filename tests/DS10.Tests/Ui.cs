using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DS10.Tests
{
    /// <summary>
    /// Runs the program's main window on a UI thread of its own, as Program.Main does, and lets a
    /// test click its controls and answer its dialogs as a user would.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public MainForm Form;

        /// <summary>
        /// One UI thread serves every window of the test run: it pumps messages as Program.Main's
        /// Application.Run does, and a new window opens on it for each test.
        /// </summary>
        private static Control sPump;

        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

        /// <param name="startMessages">When given, the message boxes of the start are answered with
        /// OK and their texts added to it.</param>
        public Ui(System.Collections.Generic.List<string> startMessages = null)
        {
            if (sPump == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    sPump = new Control();
                    sPump.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }

            // A new start: the shared data of the last window goes, as it would with a new process.
            typeof(DS10Constants).GetField("ANALYZEDATA_ITEM", ANY).SetValue(null, new AnalyzeDataItem());
            typeof(DS10Constants).GetField("ANALYZEDATA_ITEM2", ANY).SetValue(null, new AnalyzeDataItem());
            DS10Constants.SetRcvDataSize(0);
            DS10Constants.IS_DUAL_GRAPH = false;

            ManualResetEvent shown = new ManualResetEvent(false);
            if (startMessages != null)
            {
                // The window is not there yet to wait through, so the boxes are looked for directly.
                Thread answer = new Thread(() =>
                {
                    while (!shown.WaitOne(100))
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                        if (box != null)
                        {
                            startMessages.Add(Answer(box, DialogResult.OK));
                        }
                    }
                });
                answer.IsBackground = true;
                answer.Start();
            }
            sPump.Invoke(new MethodInvoker(() =>
            {
                Form = new MainForm();
                Form.Shown += (s, e) => shown.Set();
                Form.Show();
            }));
            Assert.True(shown.WaitOne(30000), "the main window did not open");
            Thread.Sleep(300);
        }

        public static string Home { get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); } }

        public static string IniPath { get { return Path.Combine(Home, "ixmetor", "DS", "DS-10.ini"); } }

        public static string TablePath(string name) { return Path.Combine(Home, "malcom", "DS", "Data", name); }

        /// <summary>The repository, found upwards from the test's folder.</summary>
        public static string Repo
        {
            get
            {
                string dir = Path.GetDirectoryName(typeof(Ui).Assembly.Location);
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                return dir;
            }
        }

        public static string RecordedRun { get { return Path.Combine(Repo, "stubs", "recorder", "run.txt"); } }

        public T Do<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public void Do(Action a)
        {
            Form.Invoke(a);
        }

        /// <summary>Finds a control by its name or class, in the window or in a part of it.</summary>
        public T Find<T>(string name, Control root = null) where T : Control
        {
            return Do(() => Walk(root ?? Form).OfType<T>().First(c => c.Name == name || c.GetType().Name == name));
        }

        /// <summary>The list view of a user control of the window.</summary>
        public ListView List(string userControl)
        {
            return Find<ListView>("listView1", Find<UserControl>(userControl));
        }

        private static System.Collections.Generic.IEnumerable<Control> Walk(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Walk(c))
                {
                    yield return d;
                }
            }
        }

        /// <summary>Clicks a visible button without waiting, since a click may open a dialog.</summary>
        public void Click(string name)
        {
            Button b = Do(() => Walk(Form).OfType<Button>().First(c => c.Name == name && c.Visible));
            Form.BeginInvoke(new MethodInvoker(b.PerformClick));
        }

        /// <summary>Clicks a tab header by its caption.</summary>
        public void Tab(string caption)
        {
            Label l = Do(() => Walk(Find<TabCtrl_UserControl>("TabCtrl_UserControl")).OfType<Label>().First(c => c.Text == caption));
            Do(() => l.GetType().GetMethod("OnClick", ANY).Invoke(l, new object[] { EventArgs.Empty }));
        }

        /// <summary>Waits for a window other than the main one, e.g. a dialog.</summary>
        public Form Wait(Func<Form, bool> match, int ms = 20000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Form f = Do(() => Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Visible && o.TopLevel && o != Form && match(o)));
                if (f != null)
                {
                    return f;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no such window");
        }

        /// <summary>Waits for a message box, closes it with the given answer and returns its text.</summary>
        public string Message(DialogResult answer = DialogResult.OK, int ms = 20000)
        {
            return Answer(Wait(f => f.GetType().Name == "MessageBoxForm", ms), answer);
        }

        /// <summary>Closes a message box with the given answer and returns its text.</summary>
        private static string Answer(Form box, DialogResult answer)
        {
            // A box shown from the reception's worker thread runs there, so it is answered there.
            string text = (string)box.Invoke(new Func<object>(() => Field(box, "msgbox_text")));
            box.Invoke(new MethodInvoker(() => { box.DialogResult = answer; }));
            Thread.Sleep(200);
            return text;
        }

        /// <summary>Answers an open or save dialog with a file name.</summary>
        public void FileDialog(string fileName)
        {
            Form form = Wait(f => f.GetType().Name == "DialogForm" && Owner(f) is FileDialog);
            object dialog = Owner(form);
            Do(() =>
            {
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = fileName;
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
            });
            Thread.Sleep(200);
        }

        /// <summary>Presses OK in the print dialog.</summary>
        public void PrintDialogOk()
        {
            Form form = Wait(f => f.GetType().Name == "DialogForm" && Owner(f) is PrintDialog);
            Do(() => ((Button)Field(Owner(form), "accept_button")).PerformClick());
            Thread.Sleep(200);
        }

        private static object Owner(Form f)
        {
            FieldInfo fi = f.GetType().GetField("owner", ANY);
            return fi == null ? null : fi.GetValue(f);
        }

        public static object Field(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, ANY) == null)
            {
                t = t.BaseType;
            }
            return t.GetField(name, ANY).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            Type t = o.GetType();
            while (t.GetMethod(name, ANY) == null)
            {
                t = t.BaseType;
            }
            return t.GetMethod(name, ANY).Invoke(o, args);
        }

        /// <summary>The texts of a list view, row by row.</summary>
        public string[][] Rows(ListView list)
        {
            return Do(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray());
        }

        public void Dispose()
        {
            Do(() => Form.Close());
        }
    }
}
