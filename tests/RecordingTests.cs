/*
 * Checks screen recording through window commands, with a WinForms timer answering the save dialog
 * that stopping a recording opens. Also checks the XML record store that StoreData and the Delete
 * command keep. The constructor empties a temp folder and deletes the store file, so every record
 * count starts from zero. The temporary recording path is read from private fields by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using f_in_box__lib;
using Lorvator.WizTeach.FlashBox;
using Lorvator.WizTeach.StorageRecords;
using Xunit;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class RecordingTests
    {
        /// <summary>
        /// Internal so that Machine can keep and restore the same file.
        /// </summary>
        internal static readonly string storeFile = Path.Combine(Path.GetTempPath(), "Lorvator", "WizTeach", "Store.xml");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WizTeachRecordingTests");

        public RecordingTests()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            File.Delete(storeFile);
        }

        /// <summary>Answers the next save dialog with pFileName, or cancels it (or a message box) when null</summary>
        internal static Timer AnswerSaveDialog(string pFileName)
        {
            // A WinForms timer ticks on the UI thread only while a message loop runs, such as the
            // modal dialog's loop during the blocking stop call. Every 200 ms it looks for the
            // first modal form and stops itself once one is found, so it answers only one dialog.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                answer.Stop();
                if (pFileName == null)
                {
                    dialog.DialogResult = DialogResult.Cancel;
                    return;
                }
                // Writes the name into the first editable (DropDown) combo box and clicks the
                // button labelled Save, ignoring the & accelerator mark.
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = pFileName;
                All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
            answer.Start();
            return answer;
        }

        private static Control[] All(Control pParent)
        {
            // Flattens the control tree depth-first, with each parent placed before its children.
            return pParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        private static XmlNodeList StoredFiles()
        {
            XmlDocument store = new XmlDocument();
            store.Load(storeFile);
            return store.SelectNodes("/WizTeachRecordedData/File");
        }

        /// <summary>The temporary file that the window's recording writes</summary>
        private static string TempRecording(frmFlashBox pBox)
        {
            // Throws if either private field is renamed, because GetField then returns null.
            object recording = typeof(frmFlashBox).GetField("screenRecording", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pBox);
            return (string)recording.GetType().GetField("saveVideo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(recording);
        }

        [Fact]
        public void RecordingIsSavedWhereTheUserSaysAndStored()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                string saved = Path.Combine(folder, "Fractions lesson.qwv");
                CommandTests.Call(box, "ScreenRecordingStart");
                // The temporary path must be read between start and stop, because the test then
                // checks that stopping removed this file.
                string temp = TempRecording(box);
                AnswerSaveDialog(saved);
                CommandTests.Call(box, "ScreenRecordingStop");

                Assert.Equal(new byte[] { 0x46, 0x4C, 0x56 }, File.ReadAllBytes(saved).Take(3).ToArray());
                Assert.False(File.Exists(temp));
                XmlElement file = (XmlElement)StoredFiles().Cast<XmlNode>().Single();
                // Name is the file name without its extension, Type is the extension with its dot,
                // and Location is the full path.
                Assert.Equal("Fractions lesson", file.GetAttribute("Name"));
                Assert.Equal(".qwv", file.GetAttribute("Type"));
                Assert.Equal(saved, file.GetAttribute("Location"));
                Assert.Equal("0KB", file.GetAttribute("Size"));
                Assert.Equal(new[] { "ScreenRecording=refresh" }, player.Messages());

                CommandTests.Call(box, "ScreenRecordingStart");
                temp = TempRecording(box);
                AnswerSaveDialog(null);
                CommandTests.Call(box, "ScreenRecordingStop");
                // Messages parses all output since the Player began, so still a single refresh
                // means neither the cancelled save nor the repeated stop sent one.
                CommandTests.Call(box, "ScreenRecordingStop");

                Assert.False(File.Exists(temp));
                Assert.Equal(1, StoredFiles().Count);
                Assert.Equal(new[] { "ScreenRecording=refresh" }, player.Messages());
            }
        }

        [Fact]
        public void StoreKeepsOneRecordForEachLocation()
        {
            string first = Path.Combine(folder, "Teacher's notes.flv");
            string second = Path.Combine(folder, "second.qwv");
            // 2048 bytes is expected to be stored as "2KB". Storing the same path twice must still
            // leave one record.
            File.WriteAllBytes(first, new byte[2048]);
            File.WriteAllBytes(second, new byte[10]);
            StoreData sd = new StoreData();

            sd.Store(first);
            sd.Store(first);
            Assert.Equal(1, StoredFiles().Count);
            sd.Store(second);
            Assert.Equal(2, StoredFiles().Count);
            Assert.Equal("2KB", ((XmlElement)StoredFiles()[0]).GetAttribute("Size"));

            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                // Delete with a path removes that record, and Delete with no argument removes
                // every remaining record.
                CommandTests.Call(box, "Delete", first);
                Assert.Equal(second, ((XmlElement)StoredFiles().Cast<XmlNode>().Single()).GetAttribute("Location"));
                CommandTests.Call(box, "Delete");
                Assert.Equal(0, StoredFiles().Count);
            }
        }
    }
}
