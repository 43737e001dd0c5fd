/*
 * Runs the built program in a separate process to check how its startup arguments reach the movie,
 * quitting over standard input and the log file it writes. In-process checks follow for the
 * embedding API class, log file pruning and the licence settings file. Tests that change the
 * settings file keep and restore its text themselves, on top of the Machine fixture.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Lorvator.WizTeach.FlashBox;
using Lorvator.WizTeach.Licensing;
using Xunit;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class StartTests
    {
        /// <summary>Starts the built program as the README does, in its own process</summary>
        private static Process Start(params string[] pArgs)
        {
            // The arguments are joined with spaces and not quoted, so an argument that contains a
            // space would split in two.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lorvator.WizTeach.Main.exe") + "\" " + string.Join(" ", pArgs));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            return Process.Start(start);
        }

        [Fact]
        public void ProgramHandsItsArgumentsToTheMovieAndQuits()
        {
            Directory.CreateDirectory(Trace.LogFolder);
            string[] logs = Directory.GetFiles(Trace.LogFolder);
            StringBuilder output = new StringBuilder();
            // OutputDataReceived appends from another thread, so both reads and writes lock the
            // builder.
            Func<string> printed = delegate { lock (output) return output.ToString(); };
            // "/hc" is expected as Bespoke=HC and "/student" as StudentMode=true. DebugMode=false
            // is expected even though it is never passed.
            Process wizTeach = Start("tool=Pen", "mode=teacher", "lesson1.wtz", "video.flv", "/hc", "/student");
            try
            {
                wizTeach.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e) { lock (output) output.AppendLine(e.Data); };
                wizTeach.BeginOutputReadLine();
                // Waits at most 600 × 100 ms = 60 s, stopping early on exit or once StudentMode,
                // the last expected message, appears.
                for (int i = 0; i < 600 && !wizTeach.HasExited && !printed().Contains("StudentMode"); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(new[] { "Tool=Pen", "Mode=teacher", "LoadXML=lesson1.wtz", "QWV=video.flv", "Bespoke=HC", "DebugMode=false", "StudentMode=true" }, Player.Messages(printed()));

                // Quit arrives as an invoke line on standard input, and the process must then exit
                // with code 0 within 60 seconds.
                wizTeach.StandardInput.WriteLine("<invoke name=\"Quit\" returntype=\"xml\"><arguments></arguments></invoke>");
                Assert.True(wizTeach.WaitForExit(60000));
                Assert.Equal(0, wizTeach.ExitCode);
                // Exactly one log file may have appeared since the run started.
                string log = File.ReadAllText(Directory.GetFiles(Trace.LogFolder).Except(logs).Single());
                Assert.StartsWith("Lorvator WizTeach Version 3.0.0.0" + Environment.NewLine, log);
                Assert.Contains(" Exiting Application" + Environment.NewLine, log);
            }
            finally
            {
                // Kills the process if an assertion failed before it exited.
                if (!wizTeach.HasExited)
                    wizTeach.Kill();
            }

            // A second start with /kill must exit within 30 seconds and print nothing.
            Process killed = Start("/kill");
            Assert.True(killed.WaitForExit(30000));
            Assert.Equal("", killed.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void EmbeddingProgramDrivesTheWindow()
        {
            using (Player player = new Player())
            {
                API api = new API();
                // The window is looked up in Application.OpenForms, so exactly one frmFlashBox
                // must be open after OpenForm.
                api.OpenForm();
                frmFlashBox box = Application.OpenForms.OfType<frmFlashBox>().Single();
                api.setFilename("lesson3.wtz");
                api.setPagenumber(4);
                api.Reset();

                Assert.Equal("lesson3.wtz", api.getFilename());
                Assert.Equal(new[] { "LoadXML=lesson3.wtz", "GoToSlide=4", "Reset=" }, player.Messages());
                Assert.True(box.Visible);
                // CloseForm only hides the window, so the test disposes it itself.
                api.CloseForm();
                Assert.False(box.Visible);
                box.Dispose();
            }
        }

        [Fact]
        public void CreateLogFileNameKeepsTheNewestLogs()
        {
            // Four logs are created with a limit of 2, so only the files for headers 2 and 3
            // should remain. The test relies on sorting by name putting the older of the two
            // first, and WriteLine appends to the newest.
            for (int i = 0; i < 4; i++)
            {
                Trace.CreateLogFileName("Header " + i, 2);
            }
            Trace.WriteLine("a line");

            string[] logs = Directory.GetFiles(Trace.LogFolder, "WizTeach_*.log");
            Array.Sort(logs);
            Assert.Equal(2, logs.Length);
            Assert.StartsWith("Header 2", File.ReadAllText(logs[0]));
            Assert.StartsWith("Header 3", File.ReadAllText(logs[1]));
            Assert.EndsWith(" a line" + Environment.NewLine, File.ReadAllText(logs[1]));
        }

        [Fact]
        public void StartupLicenceCheckWritesSettingsAndReadsTheProductCode()
        {
            string kept = File.Exists(Licence.SettingsFile) ? File.ReadAllText(Licence.SettingsFile) : null;
            try
            {
                File.Delete(Licence.SettingsFile);
                Licence m = new Licence();

                // With no settings file, the check returns "" and writes the file with langRef set
                // to the current UI culture's two-letter code.
                Assert.Equal("", m.StartupLicenceCheck());
                XmlDocument settings = new XmlDocument();
                settings.Load(Licence.SettingsFile);
                Assert.Equal(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, settings.SelectSingleNode("/settings/langRef").InnerText);

                File.WriteAllText(Licence.SettingsFile, "<settings><langRef>de</langRef><pcode>WT-2041</pcode></settings>");
                // Once the file holds a pcode, that code is returned, and GetLang reads langRef.
                Assert.Equal("WT-2041", m.StartupLicenceCheck());
                Assert.Equal("de", m.GetLang());
            }
            finally
            {
                File.Delete(Licence.SettingsFile);
                if (kept != null)
                {
                    File.WriteAllText(Licence.SettingsFile, kept);
                }
            }
        }
    }
}
