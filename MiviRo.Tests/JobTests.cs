/*
 * Runs Form1 end to end through MiviRoWindow, which plugs or removes the battery file the adapter
 * reads. Each test checks what one user-visible job leaves in the boxes, pictures, statics and
 * files. Form1 keeps its state in static fields, so every test builds a fresh window that resets
 * them, and the tests rely on parallel runs being disabled. Most assertions poll with WaitFor
 * because values arrive from the background poll thread. Dialog tests open the dialog through
 * WhileModal, check that polling paused, and then call AssertResumed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BATT1._39;
using Xunit;

namespace MiviRo.Tests
{
    /// <summary>One test for each job of MiviRo, run through Form1 with the adapter stand-in.</summary>
    public class JobTests
    {
        /// <summary>The README's example battery, stubs/battery.txt.</summary>
        public static readonly string Pack = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "battery.txt"));

        /// <summary>
        /// Uses WaitFor's default limit of 20000 ms, which leaves room for a full polling pass.
        /// </summary>
        static bool WaitFor(Func<bool> condition) { return MiviRoWindow.WaitFor(condition); }

        /// <summary>The poll thread has stopped while a dialog is open.</summary>
        static bool Paused() { return MiviRoWindow.WaitFor(() => !Form1.thReadSMBusData.IsAlive, 3000); }

        /// <summary>Polling goes on after the dialog: a new voltage in the file reaches its box.</summary>
        static void AssertResumed(MiviRoWindow w)
        {
            // Pack holds 12345 for the value shown in box 2. Seeing "12000 mV" therefore proves
            // that a pass ran after the dialog closed.
            w.Plug(Pack.Replace("09 12345", "09 12000"));
            Assert.True(WaitFor(() => w.Box(2) == "12000 mV"));
        }

        [Fact]
        public void Start_WritesPwerWithTheDataFolderAndMakesIt()
        {
            using (MiviRoWindow w = new MiviRoWindow())
            {
                w.Show();
                // With no pwer.DDL in the fresh directory, start-up falls back to the SMBUS DATA
                // subfolder of sAppPath and writes it as the file's first line.
                Assert.Equal(w.Dir + "\\SMBUS DATA", w.Pwer());
                Assert.Equal(w.Dir + "\\SMBUS DATA", Form1.sCurrentFilePath);
                Assert.True(Directory.Exists(Path.Combine(w.Dir, "SMBUS DATA")));
                // No battery file is plugged yet, so all 21 boxes start as N/A.
                Assert.All(Enumerable.Range(1, 21), n => Assert.Equal("N/A", w.Box(n)));
                // Setup is still disabled straight after Show.
                Assert.False(w.Get<Button>("button1").Enabled);
            }
        }

        [Fact]
        public void Start_UsesTheFolderAlreadyInPwer()
        {
            using (MiviRoWindow w = new MiviRoWindow())
            {
                string mine = Path.Combine(w.Dir, "mine");
                // The trailing newline checks that only the first line is taken as the path. The
                // folder does not exist beforehand, so the Directory.Exists check proves that
                // start-up creates it.
                File.WriteAllText(Path.Combine(w.Dir, "pwer.DDL"), mine + "\n");
                w.Show();
                Assert.Equal(mine, Form1.sCurrentFilePath);
                Assert.True(Directory.Exists(mine));
            }
        }

        [Fact]
        public void FindAdapter_SearchesUntilTheAdapterAnswersThenPolls()
        {
            using (MiviRoWindow w = new MiviRoWindow())
            {
                w.Show();
                // With no file, picture 3 shows while the port search runs, and Setup becomes
                // enabled.
                Assert.True(WaitFor(() => w.Shows(3) && w.Get<Button>("button1").Enabled));
                // The search starts at COM1.
                Assert.True(WaitFor(() => Form1.com == "COM1"));
                w.Plug(Pack);
                Assert.True(WaitFor(() => w.Box(2) == "12345 mV" && w.Shows(2)));
                // Once the file appears, the search settles on COM3, and the label showing the
                // port being tried is hidden.
                Assert.Equal("COM3", Form1.com);
                Assert.False(w.Get<Label>("label1").Visible);
            }
        }

        [Fact]
        public void ReadAndShow_FormatsEveryRegisterIntoItsBox()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                w.Show();
                Assert.True(WaitFor(() => w.Box(21) == "LION"));
                // This pins the format and unit of every box in order. The four N/A entries must
                // stay N/A even after a complete pass.
                Assert.Equal(new[] { "24.7  .", "12345 mV", "-1250 mA", "N/A", "2%", "87%", "85%",
                    "4350 mAh", "5000 mAh", "N/A", "42", "65535 Min", "0 mA", "5200 mAh", "11100 mV",
                    "N/A", "2024-6-15", "12345", "N/A", "EVABAT1", "LION" },
                    Enumerable.Range(1, 21).Select(w.Box));
                Assert.Equal("C", w.Get<Label>("label4").Text);
                Assert.True(w.Shows(2));
            }
        }

        [Fact]
        public void SetCheck_SkipsTheRegisterOfAnUncheckedBox()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                // Clicking the check box once before Show means that register is never read. Box 2
                // stays N/A while its neighbour, box 3, still fills.
                w.Toggle("myCheckBox2");
                w.Show();
                Assert.True(WaitFor(() => w.Box(21) == "LION"));
                Assert.Equal("N/A", w.Box(2));
                Assert.Equal("-1250 mA", w.Box(3));
            }
        }

        [Fact]
        public void NoBattery_ShowsNAAndReadsTheNextPackAnew()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                w.Show();
                Assert.True(WaitFor(() => w.Box(20) == "EVABAT1"));
                // An empty file means the adapter answers but there is no battery. Picture 5
                // shows, and every box, the name included, drops back to N/A.
                w.Plug("");
                Assert.True(WaitFor(() => w.Shows(5) && w.Box(2) == "N/A" && w.Box(20) == "N/A"));
                // The second pack changes the serial to 777 and alters the name line. Box 20 must
                // change to match, so values are read anew rather than kept from the first pack.
                w.Plug(Pack.Replace("1C 12345", "1C 777").Replace("Project-13583", "Project-13957"));
                Assert.True(WaitFor(() => w.Box(18) == "777" && w.Box(20) == "EVABAT2" && w.Shows(2)));
            }
        }

        [Fact]
        public void AdapterLost_ShowsNoAdapterAndFindsItAgain()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                w.Show();
                Assert.True(WaitFor(() => w.Box(2) == "12345 mV"));
                // Deleting the file mid-poll loses the adapter. The boxes must clear instead of
                // keeping the last reading.
                w.Unplug();
                Assert.True(WaitFor(() => w.Shows(3) && w.Box(2) == "N/A" && Form1.SMBusRead == 3));
                AssertResumed(w);
                // After AssertResumed, the adapter is found again on the same port.
                Assert.Equal("COM3", Form1.com);
            }
        }

        [Fact]
        public void Setup_PausesPollingAndOkWritesTheNewFolder()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                w.Show();
                string mine = Path.Combine(w.Dir, "mine");
                // WhileModal runs the lambda once Form3 is visible. The lambda must close the
                // dialog, which OK does here.
                w.WhileModal<Form3>("button1", dlg =>
                {
                    // Paused allows up to 3000 ms for thReadSMBusData to stop while the dialog is
                    // modal.
                    Assert.True(Paused());
                    dlg.Controls["textBox1"].Text = mine;
                    MiviRoWindow.Click(dlg, "button2");
                });
                Assert.Equal(mine, w.Pwer());
                Assert.Equal(mine, Form1.sCurrentFilePath);
                Assert.True(Directory.Exists(mine));
                AssertResumed(w);
            }
        }

        [Fact]
        public void Setup_CancelKeepsTheFolder()
        {
            using (MiviRoWindow w = new MiviRoWindow())
            {
                w.Show();
                string mine = Path.Combine(w.Dir, "mine");
                w.WhileModal<Form3>("button1", dlg =>
                {
                    dlg.Controls["textBox1"].Text = mine;
                    MiviRoWindow.Click(dlg, "button3");
                });
                // Cancel discards the typed path. The file and the static keep the default, and
                // the typed folder is never created.
                Assert.Equal(w.Dir + "\\SMBUS DATA", w.Pwer());
                Assert.Equal(w.Dir + "\\SMBUS DATA", Form1.sCurrentFilePath);
                Assert.False(Directory.Exists(mine));
            }
        }

        [Fact]
        public void ViewLog_SavesTheShownValuesUnderTheSerialNumber()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                w.Toggle("myCheckBox16");
                w.Show();
                Assert.True(WaitFor(() => w.Box(21) == "LION"));
                string text = null, told = null;
                w.WhileModal<Form4>("button2", dlg =>
                {
                    Assert.True(Paused());
                    text = dlg.Controls["textBox1"].Text;
                    MiviRoWindow.Click(dlg, "button1");
                    // PerformClick runs synchronously, so label1 already holds Save's result.
                    told = dlg.Controls["label1"].Text;
                    MiviRoWindow.Click(dlg, "button2");
                });
                Assert.Contains("Voltage                 12345 mV\r\n", text);
                // The padding makes this match only the line whose name is exactly Current, not
                // names that merely end in Current.
                Assert.DoesNotContain("Current                 ", text);
                Assert.Contains("SerialNumber            12345\r\n", text);
                // The saved file must equal the dialog text byte for byte, named after serial
                // 12345 in the default folder.
                Assert.Equal(text, File.ReadAllText(Path.Combine(w.Dir, "SMBUS DATA", "12345.txt")));
                Assert.Equal("Saved to " + w.Dir + "\\SMBUS DATA\\12345.txt", told);
                AssertResumed(w);
            }
        }

        [Fact]
        public void Help_ShowsItsTextAndPollingResumes()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                w.Show();
                string text = null;
                w.WhileModal<Form5>("button3", dlg =>
                {
                    Assert.True(Paused());
                    text = dlg.Controls["label1"].Text;
                    MiviRoWindow.Click(dlg, "button1");
                });
                // Only checks that the text mentions the Setup and View Log jobs.
                Assert.Contains("Setup", text);
                Assert.Contains("View Log", text);
                AssertResumed(w);
            }
        }

        [Fact]
        public void ValueBoxes_AreRounded()
        {
            using (MiviRoWindow w = new MiviRoWindow())
            {
                Control box = w.Get<Control>("myTextBox1");
                // The form is never shown, so the Region must already be set by construction. A
                // corner point outside it and the centre inside it make the box rounded.
                Assert.False(box.Region.IsVisible(0, 0));
                Assert.True(box.Region.IsVisible(box.Width / 2, box.Height / 2));
            }
        }

        [Fact]
        public void Close_StopsPollingAndEndsTheProcess()
        {
            using (MiviRoWindow w = new MiviRoWindow(Pack))
            {
                // Runs the real executable in a separate process, because closing the window ends
                // the whole process.
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MiviRo.exe") + "\"");
                start.UseShellExecute = false;
                start.WorkingDirectory = w.Dir;
                using (Process miviro = Process.Start(start))
                {
                    try
                    {
                        // The appearance of pwer.DDL shows that start-up has run. The sleep gives
                        // the window time to appear and polling time to start.
                        Assert.True(WaitFor(() => File.Exists(Path.Combine(w.Dir, "pwer.DDL"))));
                        System.Threading.Thread.Sleep(3000);
                        // The title is matched exactly, trailing space included.
                        Assert.True(MiviRoWindow.CloseWindow("MiviRo "));
                        Assert.True(miviro.WaitForExit(15000));
                        // Exit code 0 means closing ended the process on its own. The finally
                        // block kills it only if it is still running after the 15000 ms wait.
                        Assert.Equal(0, miviro.ExitCode);
                    }
                    finally
                    {
                        if (!miviro.HasExited) miviro.Kill();
                    }
                }
            }
        }
    }
}
