using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using f_in_box__lib;
using Lorvator.WizTeach.Export;
using Lorvator.WizTeach.Licensing;
using Lorvator.WizTeach.Office;
using Lorvator.WizTeach.RemoteHandling;
using Lorvator.WizTeach.StorageRecords;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach.FlashBox
{
    /// <summary>
    /// WizTeach's main window: hosts the Flash movie and does what the movie asks of it
    /// </summary>
    public class frmFlashBox : Form
    {
        public delegate void fBoxEventHandler(object sender, string eventName, string value);
        public event fBoxEventHandler fBoxEvent;

        public Licence m;

        private f_in_box__control flashPlayer;
        private Timer flashTimer;
        private frmTest tester;
        private global::Lorvator.ScreenRecording.ScreenRecording screenRecording;
        private string filename = "";

        public frmFlashBox(AxCode pCode) : this(pCode, "", 0)
        {
        }

        /// <summary>
        /// The window covers the chosen screen with no border. An out-of-range pScreen falls back
        /// to the primary screen. The one-argument constructor passes 0, which is the first entry
        /// of AllScreens.
        /// </summary>
        public frmFlashBox(AxCode pCode, string pWorkingDirectory, int pScreen)
        {
            this.Text = "Lorvator WizTeach";
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;

            Screen[] screens = Screen.AllScreens;
            // Screenshots, recording and Office drawing all use this screen.
            Global.currentScreen = (pScreen >= 0 && pScreen < screens.Length) ? screens[pScreen] : Screen.PrimaryScreen;
            this.Bounds = Global.currentScreen.Bounds;

            flashPlayer = new f_in_box__control(pCode);
            flashPlayer.Dock = DockStyle.Fill;
            flashPlayer.OnFlashCall += new f_in_box__control.FlashCallHandler(flashPlayer_OnFlashCall);
            this.Controls.Add(flashPlayer);
            flashPlayer.LoadMovie(Path.Combine(Application.StartupPath, "WizTeach.swf"));

            flashTimer = new Timer();
            // Values queued through Global reach the movie on the next 50 ms tick, all queued
            // values in one batch.
            flashTimer.Interval = 50;
            flashTimer.Tick += new EventHandler(flashTimer_Tick);
            flashTimer.Enabled = true;
            // The timer is not in a components container, so it is disposed explicitly with the
            // form.
            this.Disposed += delegate { flashTimer.Dispose(); };

            this.Shown += new EventHandler(frmFlashBox_Shown);

            m = new Licence();
            m.StartupLicenceCheck();
        }

        protected virtual void OnfBoxEvent(string pEventName, string pValue)
        {
            if (fBoxEvent != null)
            {
                fBoxEvent(this, pEventName, pValue);
            }
        }

        #region To the movie
        private void flashTimer_Tick(object sender, EventArgs e)
        {
            // Empties the queue in FIFO order. SecurityElement.Escape keeps each value's text
            // inside the single string argument of the invoke XML.
            while (Global.queue_SendXmlToFlash.Count > 0)
            {
                FlashSetValue fsv = Global.queue_SendXmlToFlash.Dequeue();
                flashPlayer.CallFunction("<invoke name=\"FlashSetValue\" returntype=\"xml\"><arguments><string>" + SecurityElement.Escape(fsv.ToString()) + "</string></arguments></invoke>");
            }
        }

        public void ArgTool(string pValue)
        {
            // An empty argument sends nothing.
            if (pValue != "")
                Global.SendXmlToFlash("Tool", "value", pValue);
        }

        public void ArgMode(string pValue)
        {
            if (pValue != "")
                Global.SendXmlToFlash("Mode", "value", pValue);
        }

        public void ArgWTZ(string pValue)
        {
            if (pValue != "")
                LoadXML(pValue);
        }

        public void ArgQWV(string pValue)
        {
            if (pValue != "")
                Global.SendXmlToFlash("QWV", "value", pValue);
        }

        public void ArgBespoke(string pValue)
        {
            if (pValue != "")
                Global.SendXmlToFlash("Bespoke", "value", pValue);
        }

        public void DebugMode(bool pValue)
        {
            Global.SendXmlToFlash("DebugMode", "value", pValue.ToString().ToLower());
            // The tester is created once and shown only from the Shown handler. DebugMode(true)
            // must therefore be called before the form is first shown for the tester to appear.
            if (pValue && tester == null)
            {
                tester = new frmTest();
                tester.CommandEvent += new frmTest.CommandEventHandler(tester_CommandEvent);
            }
        }

        public void StudentMode(bool pValue)
        {
            Global.SendXmlToFlash("StudentMode", "value", pValue.ToString().ToLower());
        }

        public string getFilename()
        {
            return filename;
        }

        public void LoadXML(string pFilename)
        {
            // Remembered so that a LoadXML call from the movie with no argument reloads the same
            // lesson.
            filename = pFilename;
            Global.SendXmlToFlash("LoadXML", "value", pFilename);
        }

        public void GoToSlide(int pSlide)
        {
            Global.SendXmlToFlash("GoToSlide", "value", pSlide.ToString());
        }

        public void Reset()
        {
            Global.SendXmlToFlash("Reset", "value", "");
        }
        #endregion

        #region From the movie, the tester and a second start
        private void frmFlashBox_Shown(object sender, EventArgs e)
        {
            if (tester != null)
            {
                tester.Owner = this;
                tester.Show();
            }
        }

        private void tester_CommandEvent(object sender, string e)
        {
            Command(e, new string[0]);
        }

        private string flashPlayer_OnFlashCall(object sender, string pRequest)
        {
            XmlDocument aDocument = new XmlDocument();
            // With no resolver, DTDs and external entities in the request are not fetched.
            aDocument.XmlResolver = null;
            aDocument.LoadXml(pRequest);
            XmlNodeList arguments = aDocument.SelectNodes("/invoke/arguments/*");
            string[] args = new string[arguments.Count];
            for (int i = 0; i < arguments.Count; i++)
            {
                // Only the text of each argument is kept, so every argument arrives as a string.
                // An ExternalInterface <true/> or <false/> arrives as an empty string.
                args[i] = arguments[i].InnerText;
            }
            return Command(aDocument.DocumentElement.GetAttribute("name"), args);
        }

        /// <summary>
        /// A second start's argument, handed on with WM_COPYDATA
        /// </summary>
        public void HandleArgument(string pArgument)
        {
            // Matching is case-insensitive and by substring, and the first match in this order
            // wins. An argument that matches nothing is ignored. The tool value keeps its original
            // case after the first '='.
            string argument = pArgument.ToLower();
            if (argument.Contains(".wtz"))
                LoadXML(pArgument);
            else if (argument.Contains(".qwv") || argument.Contains(".flv"))
                ArgQWV(pArgument);
            else if (argument.Contains("tool="))
                ArgTool(pArgument.Substring(pArgument.IndexOf("=") + 1));
            else if (argument.Contains("exit") || argument.Contains("close") || argument.Contains("kill"))
                OnfBoxEvent("exit", "");
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Lorvator.WizTeach.Main.MessageHelper.WM_COPYDATA)
            {
                // lpData is marshalled into a managed string here, while the sender's buffer is
                // still valid during the message. The message still goes on to base.WndProc.
                Lorvator.WizTeach.Main.MessageHelper.COPYDATASTRUCT cds = (Lorvator.WizTeach.Main.MessageHelper.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(Lorvator.WizTeach.Main.MessageHelper.COPYDATASTRUCT));
                HandleArgument(cds.lpData);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Captures only Global.currentScreen at its pixel bounds. It returns the path so that
        /// callers such as PrintPDF can pass it on.
        /// </summary>
        private string ScreenShot(string pFilename)
        {
            Rectangle bounds = Global.currentScreen.Bounds;
            using (Bitmap shot = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                shot.Save(pFilename, ImageFormat.Png);
            }
            return pFilename;
        }

        private static int ToInt(string pValue)
        {
            int value;
            // TryParse leaves 0 on failure, so empty or non-numeric text becomes 0.
            int.TryParse(pValue, out value);
            return value;
        }

        private static string Arg(string[] pArgs, int pIndex)
        {
            // A missing argument reads as "" instead of throwing.
            return pIndex < pArgs.Length ? pArgs[pIndex] : "";
        }

        /// <summary>
        /// Does what the movie or the tester asks
        /// </summary>
        public string Command(string pCommand, string[] pArgs)
        {
            // Commands that return data return early; all others return "". Any exception is
            // logged and swallowed, and "" goes back to the caller.
            try
            {
                switch (pCommand)
                {
                    case "Quit":
                        OnfBoxEvent("exit", "");
                        break;
                    case "RestartWT":
                        // Raised before the restart so subscribers can act first.
                        OnfBoxEvent("restarting", "");
                        Application.Restart();
                        break;
                    case "ScreenShot":
                        return ScreenShot(Global.ScreenShotDefaultFilename());
                    case "ScreenShotSaveDialog":
                        using (SaveFileDialog saveShot = new SaveFileDialog())
                        {
                            saveShot.Filter = "PNG Image (*.png)|*.png";
                            if (saveShot.ShowDialog() == DialogResult.OK)
                            {
                                return ScreenShot(saveShot.FileName);
                            }
                        }
                        break;
                    case "ScreenRecordingStart":
                    case "ScreenRecordingStop":
                        // One recorder is created on first use and reused. Its events go back to
                        // the movie through the queue.
                        if (screenRecording == null)
                        {
                            screenRecording = new global::Lorvator.ScreenRecording.ScreenRecording();
                            screenRecording.CommandEvent += delegate (object sender, string e) { Global.SendXmlToFlash("ScreenRecording", "value", e); };
                        }
                        if (pCommand == "ScreenRecordingStart")
                            screenRecording.StartRecording(Global.currentScreen);
                        else
                            screenRecording.StopRecording();
                        break;
                    case "Delete":
                        if (Arg(pArgs, 0) != "")
                            new StoreData().Delete(pArgs[0]);
                        else
                            new StoreData().Delete();
                        break;
                    case "TransparencyEnable":
                        // Every pixel of the back colour becomes see-through.
                        this.TransparencyKey = this.BackColor;
                        break;
                    case "TransparencyDisable":
                        this.TransparencyKey = Color.Empty;
                        break;
                    case "GoToSlide":
                        // With no argument the movie goes to slide 5; an unparsable argument gives
                        // 0.
                        GoToSlide(pArgs.Length > 0 ? ToInt(pArgs[0]) : 5);
                        break;
                    case "Reset":
                        Reset();
                        break;
                    case "LoadXML":
                        LoadXML(pArgs.Length > 0 ? pArgs[0] : getFilename());
                        break;
                    case "LoadXMLOpenFileDialog":
                        using (OpenFileDialog openLesson = new OpenFileDialog())
                        {
                            openLesson.Filter = "WizTeach Lesson (*.wtz)|*.wtz";
                            if (openLesson.ShowDialog() == DialogResult.OK)
                            {
                                LoadXML(openLesson.FileName);
                            }
                        }
                        break;
                    case "ExportPDF":
                        new ExportPDF(pArgs);
                        break;
                    case "ExportPPT":
                        new ExportPPT(pArgs);
                        break;
                    case "ExportWORD":
                        new ExportWORD(pArgs);
                        break;
                    case "ExportHTML":
                        new ExportHTML(pArgs);
                        break;
                    case "PrintPDF":
                        // Exports a new screenshot of the current screen through ExportPDF.
                        new ExportPDF(new string[] { "null", ScreenShot(Global.ScreenShotDefaultFilename()) });
                        break;
                    case "DrawFreehand":
                        // Needs at least ten arguments, indexes 0 to 9. Missing ones throw, the
                        // catch below logs it, and nothing is drawn. Numbers are parsed with the
                        // invariant culture so dot decimals work under any locale.
                        Color line = ColorTranslator.FromHtml(pArgs[4]);
                        double xAdjust = Convert.ToDouble(pArgs[2], CultureInfo.InvariantCulture);
                        double yAdjust = Convert.ToDouble(pArgs[3], CultureInfo.InvariantCulture);
                        float weight = Convert.ToSingle(pArgs[5], CultureInfo.InvariantCulture);
                        float alpha = Convert.ToSingle(pArgs[6], CultureInfo.InvariantCulture);
                        Color fill = ColorTranslator.FromHtml(pArgs[7]);
                        float fillAlpha = Convert.ToSingle(pArgs[8], CultureInfo.InvariantCulture);
                        float dpi = Convert.ToSingle(pArgs[9], CultureInfo.InvariantCulture);
                        // An application name that matches none of these does nothing.
                        if (pArgs[0] == "Word")
                            new MSWord().DrawFreehand(Global.currentScreen, pArgs[1], xAdjust, yAdjust, line, weight, alpha, fill, fillAlpha, dpi);
                        else if (pArgs[0] == "Excel")
                            new MSExcel().DrawFreehand(Global.currentScreen, pArgs[1], xAdjust, yAdjust, line, weight, alpha, fill, fillAlpha, dpi);
                        else if (pArgs[0] == "PowerPoint")
                            new MSPPT().DrawFreehand(Global.currentScreen, pArgs[1], xAdjust, yAdjust, line, weight, alpha, fill, fillAlpha, dpi);
                        break;
                    case "InputText":
                        if (pArgs[0] == "Word")
                            new MSWord().InputText(pArgs[1]);
                        else if (pArgs[0] == "Excel")
                            new MSExcel().InputText(pArgs[1]);
                        else if (pArgs[0] == "PowerPoint")
                            new MSPPT().InputText(pArgs[1]);
                        break;
                    case "OfficeAvailable":
                        bool available = false;
                        if (pArgs[0] == "Word")
                            available = new MSWord().isWordAvailable();
                        else if (pArgs[0] == "Excel")
                            available = new MSExcel().isXLAvailable();
                        else if (pArgs[0] == "PowerPoint")
                            available = new MSPPT().isPPTAvailable();
                        // Lower-case "true" or "false" for the movie.
                        return available.ToString().ToLower();
                    case "ReadFromPoints":
                        return new HandWriting().ReadFromPoints(pArgs);
                    case "DoesRecognizerExist":
                        return new HandWriting().DoesRecognizerExist(new CultureInfo(pArgs[0])).ToString().ToLower();
                    case "ActionPoint":
                        CommandXml cx = new CommandXml();
                        // Arguments map by position, 0 to 10, onto the command fields. Only
                        // "true", in any case, sets the two flags.
                        cx.Command = Arg(pArgs, 0);
                        cx.QuestionNo = ToInt(Arg(pArgs, 1));
                        cx.QuestionType = Arg(pArgs, 2);
                        cx.Answer = Arg(pArgs, 3);
                        cx.Points = ToInt(Arg(pArgs, 4));
                        cx.HideAll = Arg(pArgs, 5);
                        cx.CultureName = Arg(pArgs, 6);
                        cx.QRXfilename = Arg(pArgs, 7);
                        cx.QPLfilename = Arg(pArgs, 8);
                        cx.AllowAnswer = Arg(pArgs, 9).ToLower() == "true";
                        cx.SendResponse = Arg(pArgs, 10).ToLower() == "true";
                        // The list holds just this one command.
                        cx.Lists.Add(cx.ToString());
                        FileDrop.fileDrop(cx.Output());
                        break;
                    default:
                        // Unknown commands are sent back to the movie under the name "Command".
                        Global.SendXmlToFlash("Command", "name", pCommand);
                        break;
                }
            }
            catch (Exception e)
            {
                // The trace gets the full stack text; the error line gets only the message.
                string sTrace = "Error FB:101: " + pCommand + ": " + e.ToString();
                string sError = "Error FB:101: " + pCommand + ": " + e.Message;
                Trace.WriteLine(sError, sTrace, false);
            }
            return "";
        }
        #endregion
    }
}
