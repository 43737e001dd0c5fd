/*
 * Sends commands to the window as the same XML invoke requests a movie sends, then checks what
 * reaches the movie, as parsed by Player from the captured console output. Each test builds a
 * frmFlashBox around a new AxCode inside a Player, so output is captured only while both are
 * alive. Call is reused by the other test classes to send commands. The tests run in the "Machine"
 * collection, which restores the files the program writes on this machine once they finish.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using f_in_box__lib;
using Lorvator.WizTeach.FlashBox;
using Xunit;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class CommandTests
    {
        public static string Call(frmFlashBox pBox, string pName, params string[] pArgs)
        {
            string request = "<invoke name=\"" + pName + "\" returntype=\"xml\"><arguments>" + string.Concat(pArgs.Select(a => "<string>" + System.Security.SecurityElement.Escape(a) + "</string>")) + "</arguments></invoke>";
            // Single throws unless the form holds exactly one f_in_box__control. The control's
            // reply string is returned unchanged.
            return pBox.Controls.OfType<f_in_box__control>().Single().FlashCall(request);
        }

        [Fact]
        public void MovieCallsReachTheHandler()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                Call(box, "LoadXML", "lesson2.wtz");
                Assert.Equal("lesson2.wtz", box.getFilename());
                Call(box, "GoToSlide", "3");
                Call(box, "Reset");
                Call(box, "TransparencyEnable");
                // TransparencyEnable makes the form's back colour its transparency key, and
                // TransparencyDisable resets the key to Color.Empty.
                Assert.Equal(box.BackColor, box.TransparencyKey);
                Call(box, "TransparencyDisable");
                Assert.Equal(Color.Empty, box.TransparencyKey);

                // Only three messages are expected, so the two transparency calls send nothing to
                // the movie. Messages pumps the message loop before reading.
                Assert.Equal(new[] { "LoadXML=lesson2.wtz", "GoToSlide=3", "Reset=" }, player.Messages());
                // The ScreenShot reply is a path to an image file, which must be exactly the size
                // of the current screen's bounds.
                using (Bitmap shot = new Bitmap(Call(box, "ScreenShot")))
                {
                    Assert.Equal(Global.currentScreen.Bounds.Size, shot.Size);
                }
            }
        }

        [Fact]
        public void OtherCommandsGoToTheMovie()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                // A command name the handler does not know returns an empty reply and is forwarded
                // to the movie as Command=<name>.
                Assert.Equal("", Call(box, "Eraser"));
                Assert.Equal(new[] { "Command=Eraser" }, player.Messages());
            }
        }

        [Fact]
        public void TesterButtonsReachTheHandler()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                box.DebugMode(true);
                box.Show();
                // The tester form is looked up only after Show and a pump of the message loop, and
                // Single requires exactly one frmTest to be open.
                Player.Pump();
                frmTest tester = Application.OpenForms.OfType<frmTest>().Single();
                // Plain tool labels arrive as Command=<label>, "GoToSlide(5)" arrives as
                // GoToSlide=5, and "Reset" arrives with an empty value.
                foreach (string button in new[] { "Pen", "Highlight", "ClearScreen", "GoToSlide(5)", "Reset" })
                {
                    Find(tester, button).PerformClick();
                }

                Assert.Equal(new[] { "DebugMode=true", "Command=Pen", "Command=Highlight", "Command=ClearScreen", "GoToSlide=5", "Reset=" }, player.Messages());
                // Closes the tester so that later lookups of Application.OpenForms do not find it.
                tester.Close();
            }
        }

        /// <summary>
        /// Searches depth-first through nested containers and returns the first Button whose Text
        /// matches exactly, or null when none does. PerformClick on that null would throw.
        /// </summary>
        private static Button Find(Control pParent, string pText)
        {
            foreach (Control c in pParent.Controls)
            {
                if (c is Button && c.Text == pText)
                    return (Button)c;
                Button inner = Find(c, pText);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        [Fact]
        public void SecondStartArgumentsFollowTheStartRules()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                string events = "";
                // Collects the name of every event the window raises. Only "exit" is expected, and
                // it comes from the "close" argument.
                box.fBoxEvent += delegate (object sender, string eventName, string value) { events += eventName; };

                // The .WTZ path becomes LoadXML and the stored filename, the .flv file becomes
                // QWV, and "tool=Highlight" becomes Tool=Highlight. "close" raises the exit event
                // instead of sending a movie message.
                box.HandleArgument("C:\\Lessons\\Fractions.WTZ");
                box.HandleArgument("recording.flv");
                box.HandleArgument("tool=Highlight");
                box.HandleArgument("close");

                Assert.Equal("C:\\Lessons\\Fractions.WTZ", box.getFilename());
                Assert.Equal(new[] { "LoadXML=C:\\Lessons\\Fractions.WTZ", "QWV=recording.flv", "Tool=Highlight" }, player.Messages());
                Assert.Equal("exit", events);
            }
        }
    }
}
