using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using f_in_box__lib;
using Lorvator.WizTeach.FlashBox;
using Microsoft.Win32;
using Xunit;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class ActionPointTests
    {
        [Fact]
        public void ActionPointCommandIsDroppedForTheTray()
        {
            string trayFolder = Path.Combine(Path.GetTempPath(), "WizTeachTray");
            string commandFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorvator", "LorvatorCommand.tray");
            Directory.CreateDirectory(trayFolder);
            Directory.CreateDirectory(Path.GetDirectoryName(commandFile));
            File.Delete(commandFile);
            File.WriteAllText(Path.Combine(trayFolder, "LorvatorTray.exe"), "#!/bin/sh\nexit 0\n");
            Process.Start("chmod", "+x " + Path.Combine(trayFolder, "LorvatorTray.exe")).WaitForExit();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Lorvator\ActionPoint");
            object installPath = key.GetValue("InstallPath");
            key.SetValue("InstallPath", trayFolder);
            key.Close();
            try
            {
                using (frmFlashBox box = new frmFlashBox(new AxCode()))
                {
                    CommandTests.Call(box, "ActionPoint", "PoseQuestion", "3", "MultipleChoice", "B", "10", "", "", "", "", "false", "false");
                }
                Assert.Equal("<LorvatorCommands><LorvatorCommand Command=\"PoseQuestion\"><QuestionID>3</QuestionID><Type>MultipleChoice</Type><Answer>B</Answer><Points>10</Points></LorvatorCommand></LorvatorCommands>", File.ReadAllText(commandFile).Trim());
            }
            finally
            {
                if (installPath == null)
                    Registry.LocalMachine.DeleteSubKeyTree(@"Software\Lorvator\ActionPoint");
                else
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Lorvator\ActionPoint", "InstallPath", installPath);
                File.Delete(commandFile);
            }
        }

        [Fact]
        public void CommandXmlWritesOnlyTheElementsItsCommandHas()
        {
            CommandXml command = new CommandXml();
            command.Command = "ShowResults";
            command.QuestionNo = 4;
            Assert.Equal("<LorvatorCommand Command=\"ShowResults\" />", command.ToString());

            command.HideAll = "true";
            command.CultureName = "fr-FR";
            command.QRXfilename = "results.qrx";
            command.QPLfilename = "quiz.qpl";
            command.AllowAnswer = true;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(command.ToString());
            Assert.Equal("HideAll=true CultureName=fr-FR QRXfilename=results.qrx QPLfilename=quiz.qpl AllowAnswer=True SendResponse=False ", Elements(xml));
        }

        private static string Elements(XmlDocument pXml)
        {
            string elements = "";
            foreach (XmlNode node in pXml.DocumentElement.ChildNodes)
            {
                elements += node.Name + "=" + node.InnerText + " ";
            }
            return elements;
        }
    }
}
