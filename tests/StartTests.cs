using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Lorvator.WizTeach.FlashBox;
using Lorvator.WizTeach.Licensing;
using Xunit;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartHandsTheArgumentsToTheMovie()
        {
            using (Player player = new Player())
            {
                API api = new API();
                Timer close = new Timer();
                close.Interval = 500;
                close.Tick += delegate
                {
                    close.Stop();
                    Application.OpenForms.OfType<frmFlashBox>().First().Close();
                };
                close.Start();
                api.LoadWithStyles(Path.GetTempPath(), "Pen", "teacher", "lesson1.wtz", "", "", false, "", true, 0);

                Assert.Contains("WizTeach.swf", player.Output);
                Assert.Equal(new[] { "Tool=Pen", "Mode=teacher", "LoadXML=lesson1.wtz", "DebugMode=false", "StudentMode=true" }, player.Messages());
                Assert.Equal("lesson1.wtz", api.getFilename());
            }
        }

        [Fact]
        public void CreateLogFileNameKeepsTheNewestLogs()
        {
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

                Assert.Equal("", m.StartupLicenceCheck());
                XmlDocument settings = new XmlDocument();
                settings.Load(Licence.SettingsFile);
                Assert.Equal(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, settings.SelectSingleNode("/settings/langRef").InnerText);

                File.WriteAllText(Licence.SettingsFile, "<settings><langRef>de</langRef><pcode>WT-2041</pcode></settings>");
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
