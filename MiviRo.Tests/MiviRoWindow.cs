using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BATT1._39;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiviRo.Tests
{
    /// <summary>
    /// Form1 started as Main starts it, in a fresh working directory, with the adapter stand-in
    /// reading Battery (a file that exists only once Plug is called). Dispose stops the poll
    /// thread through Form1's own fields, without Form1_Closing, which would end the test host.
    /// </summary>
    public sealed class MiviRoWindow : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "miviro-" + Guid.NewGuid().ToString("N"));
        public readonly string Battery;
        public Form1 Form;

        public MiviRoWindow(string battery = null)
        {
            Directory.CreateDirectory(Dir);
            Battery = Path.Combine(Dir, "battery.txt");
            Environment.SetEnvironmentVariable("SMBUS_ADAPTER", Battery);
            if (battery != null) Plug(battery);
            Directory.SetCurrentDirectory(Dir);
            Form1.sAppPath = Dir;
            Form1.Run = 1; Form1.SMBusRead = 0; Form1.exit = 0; Form1.BattInit = 0;
            Form1.ComCnt = 0; Form1.ComCntOK = 0; Form1.Comm_OK = 0; Form1.com = "COM1";
            Form = new Form1();
            // Form1's controls may be touched only on the thread that made them.
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        public void Show()
        {
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>Puts the battery file in place whole, so that the adapter never reads half of it.</summary>
        public void Plug(string battery)
        {
            File.WriteAllText(Battery + ".new", battery);
            if (File.Exists(Battery)) File.Replace(Battery + ".new", Battery, null);
            else File.Move(Battery + ".new", Battery);
        }

        public void Unplug() { File.Delete(Battery); }

        public T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Box(int n) { return Get<Control>("myTextBox" + n).Text; }

        public bool Shows(int pictureBox) { return Get<PictureBox>("pictureBox" + pictureBox).Visible; }

        /// <summary>Clicks a MyCheckBox of Form1 as the user does.</summary>
        public void Toggle(string checkBox)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<Control>(checkBox), new object[] { EventArgs.Empty });
        }

        /// <summary>The first line of pwer.DDL in the working directory.</summary>
        public string Pwer() { return File.ReadAllLines(Path.Combine(Dir, "pwer.DDL"))[0]; }

        /// <summary>Pumps messages until the condition holds; false after the time-out.</summary>
        public static bool WaitFor(Func<bool> condition, int ms = 20000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Clicks a button of Form1, once it is enabled, whose handler shows a modal dialog, runs
        /// act on that dialog once it is shown (act must close it), and returns after the click
        /// handler returns.
        /// </summary>
        public void WhileModal<TForm>(string button, Action<TForm> act) where TForm : Form
        {
            Assert.True(WaitFor(() => Get<Button>(button).Enabled));
            Exception failed = null;
            bool shown = false;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    TForm dlg = f as TForm;
                    if (dlg == null || !dlg.Visible) continue;
                    t.Stop();
                    shown = true;
                    try { act(dlg); }
                    catch (Exception ex) { failed = ex; dlg.Close(); }
                    return;
                }
            };
            t.Start();
            Get<Button>(button).PerformClick();
            t.Dispose();
            if (failed != null) throw failed;
            Assert.True(shown);
        }

        public static void Click(Form dialog, string button)
        {
            ((Button)dialog.Controls[button]).PerformClick();
        }

        public void Dispose()
        {
            Form1.Run = 0;
            Form1.SMBusRead = 0;
            WaitFor(() => Form1.thReadSMBusData == null || !Form1.thReadSMBusData.IsAlive, 10000);
            Form.CloseSerialPort();
            Form.Dispose();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        #region Closing a window of another process as its close button does
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
        [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
        [DllImport("libX11.so.6")] static extern int XFree(IntPtr data);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr w, bool propagate, IntPtr mask, long[] xevent);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);

        static IntPtr FindWindow(IntPtr display, IntPtr w, string title)
        {
            IntPtr name, root, parent, children;
            int n;
            if (XFetchName(display, w, out name) != 0 && name != IntPtr.Zero)
            {
                string s = Marshal.PtrToStringAnsi(name);
                XFree(name);
                if (s == title) return w;
            }
            if (XQueryTree(display, w, out root, out parent, out children, out n) == 0) return IntPtr.Zero;
            try
            {
                for (int i = 0; i < n; i++)
                {
                    IntPtr found = FindWindow(display, Marshal.ReadIntPtr(children, i * IntPtr.Size), title);
                    if (found != IntPtr.Zero) return found;
                }
            }
            finally
            {
                if (children != IntPtr.Zero) XFree(children);
            }
            return IntPtr.Zero;
        }

        /// <summary>Sends WM_DELETE_WINDOW to the window with this title; false if none is shown.</summary>
        public static bool CloseWindow(string title)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                IntPtr w = FindWindow(display, XDefaultRootWindow(display), title);
                if (w == IntPtr.Zero) return false;
                // XClientMessageEvent as 64-bit longs: type, serial, send_event, display,
                // window, message_type, format, data.l[0], data.l[1].
                long[] xevent = new long[24];
                xevent[0] = 33;
                xevent[4] = (long)w;
                xevent[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
                xevent[6] = 32;
                xevent[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
                XSendEvent(display, w, false, IntPtr.Zero, xevent);
                XFlush(display);
                return true;
            }
            finally
            {
                XCloseDisplay(display);
            }
        }
        #endregion
    }
}
