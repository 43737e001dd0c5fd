/*
 * Turns clicks on a grid of test buttons into named commands for whatever code subscribes to the
 * form. Most click handlers call OnCommandEvent with a fixed string, so the form keeps no state
 * and the subscriber decides what each command does. Copy-To-Memory and Paste-From-Memory instead
 * work on their own, through simulated keystrokes and the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvator.WizTeach.FlashBox
{
    public partial class frmTest : Form
    {
        /// <summary>
        /// The command travels as a bare string, so subscribers must match each spelling exactly;
        /// for example "ScreenShot" and "ScreenshotArea" differ in case.
        /// </summary>
        public delegate void CommandEventHandler(object sender, string e);
        public event CommandEventHandler CommandEvent;
        /// <summary>
        /// The null check means a click with no subscriber attached does nothing instead of
        /// throwing a NullReferenceException.
        /// </summary>
        protected virtual void OnCommandEvent(string e)
        {
            if (CommandEvent != null)
                CommandEvent(this, e);
        }
        public frmTest()
        {
            // InitializeComponent hooks up every Click handler below, so no button raises a
            // command until it has run.
            InitializeComponent();
        }

        private void frmTest_Load(object sender, EventArgs e)
        {

        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Quit");
        }

        /// <summary>
        /// The "ScreenShot for Torch" button is wired here, and it sends "ScreenShot", not its
        /// label text.
        /// </summary>
        private void btnScreenShot_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenShot");
        }

        private void btnScreenShotSaveDialog_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenShotSaveDialog");
        }

        /// <summary>
        /// The ScreenRecordingStart button is wired to this handler, whose name lacks "Start".
        /// </summary>
        private void btnScreenRecording_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenRecordingStart");
        }

        private void btnScreenRecordingStop_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenRecordingStop");
        }

        private void btnVideoCapture_Click(object sender, EventArgs e)
        {
            OnCommandEvent("VideoCapture");
        }

        private void btnCopyToMemory_Click(object sender, EventArgs e)
        {
            // The Ctrl+C keystroke goes to whichever window is active when it is processed, which
            // is this form right after the click.
            SendKeys.Send("^C");
        }

        private void btnPasteFromMemory_Click(object sender, EventArgs e)
        {
            // Clipboard.GetText returns an empty string when the clipboard holds no text, so the
            // box then shows nothing.
            MessageBox.Show(Clipboard.GetText());
        }

        private void btnTransparencyEnable_Click(object sender, EventArgs e)
        {
            OnCommandEvent("TransparencyEnable");
        }

        private void TransparencyDisable_Click(object sender, EventArgs e)
        {
            OnCommandEvent("TransparencyDisable");
        }

        private void btnLicenseRequest_Click(object sender, EventArgs e)
        {
            OnCommandEvent("LicenseRequest");
        }

        private void btnPen_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Pen");
        }

        private void btnHighlight_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Highlight");
        }

        private void btnLine_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Line");
        }

        private void btnText_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Text");
        }

        private void btnMedia_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Media");
        }

        private void btnNone_Click(object sender, EventArgs e)
        {
            OnCommandEvent("None");
        }

        private void btnScreenShotArea_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenshotArea");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {

        }

        private void btnClearScreen_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ClearScreen");
        }

        private void btnSaveXML_Click(object sender, EventArgs e)
        {
            OnCommandEvent("SaveXML");
        }

        private void btnLoadXML_Click(object sender, EventArgs e)
        {
            OnCommandEvent("LoadXML");
        }

        private void btnSaveXMLSaveDialog_Click(object sender, EventArgs e)
        {
            // The command names say "FileDialog" where the button labels say only "Dialog".
            OnCommandEvent("SaveXMLSaveFileDialog");
        }

        private void btnLoadXMLOpenDialog_Click(object sender, EventArgs e)
        {
            OnCommandEvent("LoadXMLOpenFileDialog");
        }

        private void btnGoToSlide_Click(object sender, EventArgs e)
        {
            // No slide number is sent; the 5 in the button label must be supplied by the
            // subscriber.
            OnCommandEvent("GoToSlide");
        }
        private void btnScreenShotBackground_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenshotBackground");
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            OnCommandEvent("Reset");
        }

        private void btnAddImage_Click(object sender, EventArgs e)
        {
            OnCommandEvent("AddImage");
        }

        /// <summary>
        /// This button starts disabled, so the handler runs only after something enables it.
        /// </summary>
        private void btnQuickScreenshot_Click(object sender, EventArgs e)
        {
            OnCommandEvent("ScreenshotFlashOnly");
        }

        private void btnRestartWT_Click(object sender, EventArgs e)
        {
            OnCommandEvent("RestartWT");
        }

        /// <summary>
        /// button1 is the "Print PDF" button.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OnCommandEvent("PrintPDF");
        }

        private void buttonEnableMultiPen_Click(object sender, EventArgs e)
        {
            OnCommandEvent("EnableMultiPen");
        }

        private void buttonDisableMultiPen_Click(object sender, EventArgs e)
        {
            OnCommandEvent("DisableMultiPen");
        }

    }
}
