/*
 * Shows a splash screen, records the running product version, installs process-wide exception
 * handlers that log and exit, and then builds and runs the player form with the startup arguments.
 * LoadWithStyles chooses where the player control's stream comes from and blocks in
 * Application.Run. The form reports back through fBoxEvent, and an "exit" event drives Exit. Exit
 * hides the form, can read custom.xml to override the update address or turn the check off, probes
 * the update site, and pumps messages until CheckVersion raises CloseEvent. cv_CloseEvent compares
 * the reported version with the stored one and opens an update page when it is newer, after which
 * Exit ends the process.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using System.Xml;

using f_in_box__lib;
using Lorvator.WizTeach.Licensing;
using Lorvator.WizTeach.FlashBox;
using Lorvator.WizTeach.Logging;
using System.Diagnostics;
using System.Net;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach
{
    public class API
    {
        /// <summary>
        /// Created by LoadWithStyles or by the parameterless OpenForm; the public externals
        /// dereference it directly, so one of those must run first.
        /// </summary>
        frmFlashBox fbox;

        /// <summary>
        /// Set to true by Exit and by a "restarting" event from the form.
        /// </summary>
        private bool bExit;
        /// <summary>
        /// Set once a form has been built, and cleared by Exit; it decides whether the
        /// parameterless OpenForm builds a new form or reshows the existing one, and whether
        /// CloseForm hides it.
        /// </summary>
        private bool bIsOpened = false;
        /// <summary>
        /// Polling flag for the wait loop in Exit: Exit clears it before starting the version check
        /// and cv_CloseEvent sets it.
        /// </summary>
        private bool bCompleted = false;

        /// <summary>
        /// The two encoded halves that CheckVersion.Encode returns for the running version,
        /// compared in cv_CloseEvent against the halves that CloseEvent reports.
        /// </summary>
        private double CurrentVersionNumberMajor;
        private double CurrentVersionNumberMinor;

        public void ShowMessage(string pValue)
        {
            System.Windows.Forms.MessageBox.Show(pValue);
        }

        public void OpenForm(string pWorkingDirectory)
        {
            // Uses empty strings for every argument, debug and student mode off and screen 0, so
            // LoadWithStyles takes the embedded-resource branch.
            this.OpenForm(pWorkingDirectory, "", "", "", "", "", false, "", false, 0);
        }

        private void SplashForm()
        {
            // ShowDialog blocks this thread until the splash closes itself at the end of its fade,
            // and the form is disposed after that.
            Splash sp = new Splash();
            sp.ShowDialog();
            sp.Dispose();
        }


        public void OpenForm(string pWorkingDirectory, string pArgTool, string pArgMode, string pArgWTZ, string pArgQWV, string pArgBespoke, bool pDebugMode, string pArgDebugPlayer, bool pStudentMode, int pArgScreen)
        {            
            // Start Splash Thread
            System.Threading.Thread sp = new System.Threading.Thread(new System.Threading.ThreadStart(this.SplashForm));
            // Join makes OpenForm wait until the splash has finished, so the main form only starts
            // after the splash has faded out.
            sp.Start();
            sp.Join();

            // Keeps the user's UI culture in Global before the application's culture is forced to
            // the specific culture built from "en".
            Global.theCulture = System.Globalization.CultureInfo.CurrentUICulture;

            System.Windows.Forms.Application.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en");

            // Get Version Number
            string sVersionMajor = "0.0";
            // Fallbacks used when the executable's version can't be read, giving version 0.0.0.0.
            string sVersionMinor = "0.0";

            try
            {
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.StartupPath + @"\Lorvator.WizTeach.Main.exe");
                System.Version aVersion = new System.Version(fileVersionInfo.ProductVersion);
                sVersionMajor = aVersion.Major.ToString() + "." + aVersion.Minor.ToString();
                sVersionMinor = aVersion.Build.ToString() + "." + aVersion.Revision.ToString();
            }
            catch (Exception excp) {
                string sTrace = "Error 982719: " + excp.ToString();
                string sError = "Error 982719: " + excp.Message;

                // The error is logged and not rethrown, so startup continues with the fallback
                // version.
                Trace.WriteLine(sError, sTrace, true);
            }

            // Encode returns two doubles, which are kept for the comparison in cv_CloseEvent.
            double[] currentVersion = CheckVersion.Encode(new System.Version(sVersionMajor + "." + sVersionMinor));
            this.CurrentVersionNumberMajor = currentVersion[0];
            this.CurrentVersionNumberMinor = currentVersion[1];

            // Create Log File
            Trace.CreateLogFileName("Lorvator WizTeach Version " + sVersionMajor + "." + sVersionMinor, 10);
            // CatchException routes UI-thread exceptions to Application_ThreadException, and the
            // AppDomain handler covers the rest; both handlers log the error and then end the
            // message loop.
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(this.Application_ThreadException);
            System.AppDomain currentDomain = System.AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.CurrentDomain_UnhandledException);

            // LoadWithStyles blocks inside Application.Run, so OpenForm doesn't return until the
            // form's message loop ends.
            this.LoadWithStyles(pWorkingDirectory, pArgTool, pArgMode, pArgWTZ, pArgQWV, pArgBespoke, pDebugMode, pArgDebugPlayer, pStudentMode, pArgScreen);
        }

        #region Exception Handling
        private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Trace.WriteLine("Error: Application Exception: " + e.Exception.Message, e.Exception.ToString(), true);
            System.Windows.Forms.Application.Exit();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            Trace.WriteLine("Error: Unhandled Exception: " + e.Message, e.ToString(), true);
            System.Windows.Forms.Application.Exit();
        }
        #endregion

        public void LoadWithStyles(string pWorkingDirectory, string pArgTool, string pArgMode, string pArgWTZ, string pArgQWV, string pArgBespoke, bool pDebugMode, string pArgDebugPlayer, bool pStudentMode, int pArgScreen)
        {
            // Set before the form runs so that CloseForm and the parameterless OpenForm treat the
            // form as already existing.
            this.bIsOpened = true;
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            AxCode ax = null;

            // A player file is used only in debug mode with a non-empty value other than
            // "embedded" (checked without regard to case). That file is loaded if it exists;
            // otherwise the stream-less AxCode constructor is used. In every other case the player
            // comes from the embedded resource, so debug mode with "embedded" still uses the
            // resource.
            if (pDebugMode && pArgDebugPlayer.ToLower() != "embedded" && pArgDebugPlayer != "")
            {
                if (pArgDebugPlayer != "" && File.Exists(pArgDebugPlayer))
                {
                    // The open stream is handed to AxCode and is not closed here.
                    Stream playerStream = File.OpenRead(pArgDebugPlayer);
                    MessageBox.Show("Using " + pArgDebugPlayer + " Player");
                    ax = new AxCode(playerStream);
                }
                else
                {
                    MessageBox.Show("Using System Flash Player");
                    ax = new AxCode();
                }

            }
            else
            {
                Stream playerStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Lorvator.WizTeach.Flash11e.ocx");
                // When the resource is missing, the method shows a message and returns before any
                // form is built, so fbox stays unassigned and no message loop starts.
                if (playerStream == null)
                {
                    MessageBox.Show("Resource 'Flash11e.ocx' not found", "Lorvator WizTeach");
                    return;
                }
                ax = new AxCode(playerStream);
            }
            
            // The constructor that also takes the screen index is chosen only for a non-empty
            // working directory; otherwise pArgScreen is not passed on.
            if (pWorkingDirectory.Length != 0)
            {
                fbox = new frmFlashBox(ax, pWorkingDirectory, pArgScreen);
            }
            else
            {
                fbox = new frmFlashBox(ax);
            }

            fbox.ArgTool(pArgTool);
            fbox.ArgMode(pArgMode);
            fbox.ArgWTZ(pArgWTZ);
            fbox.ArgQWV(pArgQWV);
            fbox.ArgBespoke(pArgBespoke);

            fbox.DebugMode(pDebugMode);
            fbox.StudentMode(pStudentMode);

            // Subscribed before Run so that the form's "exit" and "restarting" events reach
            // fbox_fBoxEvent.
            fbox.fBoxEvent += new frmFlashBox.fBoxEventHandler(fbox_fBoxEvent);
            Trace.WriteLine("Application.Run");
            System.Windows.Forms.Application.Run(fbox);
        }

        public void OpenForm()
        {
            // The first call builds the form from the embedded resource and shows it modelessly,
            // without starting a message loop. Later calls just show the existing form again.
            if (!this.bIsOpened)
            {
                this.bIsOpened = true;

                Stream playerStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Lorvator.WizTeach.Flash11e.ocx");
                if (playerStream == null)
                {
                    MessageBox.Show("Resource 'Flash11e.ocx' not found", "Lorvator WizTeach");
                    return;
                }
                AxCode ax = new AxCode(playerStream);
                fbox = new frmFlashBox(ax);
                fbox.fBoxEvent += new frmFlashBox.fBoxEventHandler(fbox_fBoxEvent);
                fbox.Show();
            }
            else
            {
                fbox.Show();
            }
        }

        public void CloseForm()
        {
            // Only hides the form; the instance is kept so that OpenForm can show it again.
            if (this.bIsOpened)
            {
                fbox.Hide();
            }
        }

        private void Exit()
        {
            // Softkill...
            Trace.WriteLine("Initialise shutdown...");
            this.bIsOpened = false;

            this.bExit = true;
            // The form is hidden first, so the window is gone while the update check runs.
            fbox.Hide();

            bool update = true;
            // Default update address, used unless custom.xml supplies an installConfig uri.
            Uri updateURI = new Uri("http://updates.example/update/Version.xml");

            // Looks for custom, installConfig, uri and update elements in the startup folder's
            // custom.xml through descendant axes, so they may be nested at any depth. The update
            // text goes through Convert.ToBoolean, so it must read "true" or "false" in any case.
            // With XmlResolver null, no external resources are resolved during Load.
            if (File.Exists(Path.Combine(Application.StartupPath, "custom.xml")))
            {
                Trace.WriteLine("custom.xml found");
                XmlDocument aDocument = new XmlDocument();
                aDocument.XmlResolver = null;
                aDocument.Load(Path.Combine(Application.StartupPath, "custom.xml"));
                XmlNode custom = aDocument.SelectSingleNode("descendant::custom");
                if (custom != null)
                {
                    XmlNode installConfig = custom.SelectSingleNode("descendant::installConfig");
                    if (installConfig != null)
                    {
                        XmlNode xpathURI = installConfig.SelectSingleNode("descendant::uri");
                        if (xpathURI != null)
                        {
                            updateURI = new Uri(xpathURI.InnerText);
                        }

                        XmlNode xpathUpdate = installConfig.SelectSingleNode("descendant::update");
                        if (xpathUpdate != null)
                        {
                            update = Convert.ToBoolean(xpathUpdate.InnerText);
                        }
                    }
                }
            }
            
            if(update)
            {
                try{
                    Trace.WriteLine("Checking for updates...");

                    // Check if site is up
                    HttpWebRequest siteRequest = (HttpWebRequest)HttpWebRequest.Create("http://updates.example");
                    // Uses a ten-second timeout. GetResponse throws on a timeout or an error
                    // status, which lands in the catch below, so the version check is skipped and
                    // shutdown goes on.
                    siteRequest.Timeout = 10000;
                    siteRequest.Credentials = WebRequest.DefaultWebProxy.Credentials;
                    HttpWebResponse siteResponse = (HttpWebResponse)siteRequest.GetResponse();
                    HttpStatusCode siteStatus = siteResponse.StatusCode;
                    siteResponse.Close();

                    if (siteStatus == HttpStatusCode.OK)
                    {
                        // Reset before Run so that the loop below waits for this run's CloseEvent.
                        bCompleted = false;
                        CheckVersion cv = new CheckVersion();
                        cv.CloseEvent += new CheckVersion.CloseEventHandler(cv_CloseEvent);
                        cv.Run(updateURI);
                        Trace.WriteLine("Waiting for update process to finish...");
                        // Wait for the completion of Compare Versions... but don't block the main thread!
                        while (!bCompleted)
                        {
                            // Each pass sleeps briefly and pumps pending messages, so UI work
                            // keeps running; the loop ends only when cv_CloseEvent sets
                            // bCompleted.
                            System.Threading.Thread.Sleep(10);
                            System.Windows.Forms.Application.DoEvents();
                        }
                        Trace.WriteLine("Finished checking for updates");
                    }
                }
                catch (Exception e)
                {
                    string sTrace = "Error 982721: " + e.ToString();
                    string sError = "Error 982721: " + e.Message;
                    // The error is logged and not rethrown, so Exit still reaches the shutdown
                    // below.
                    Trace.WriteLine(sError, sTrace, false);
                    Trace.WriteLine("Unable to check for updates");
                }
            }

            // Kill off the form and exit...
            Trace.WriteLine("Exiting Application");
            // Application.Exit ends the message loops, and Environment.Exit(0) then ends the whole
            // process with code 0 whatever threads remain.
            System.Windows.Forms.Application.Exit();
            
            // Take it over the top...
            System.Environment.Exit(0);
        }

        private void cv_CloseEvent(object sender, double pVersionNumberMajor, double pVersionNumberMinor)
        {

            // Set first, so that Exit's wait loop ends whether or not a newer version exists and
            // even if launching the page below fails.
            this.bCompleted = true;

            // Each pair is combined as major times a large multiplier plus minor, so the major
            // half decides the comparison while minor stays below that multiplier. For example,
            // major 1 with minor 0 gives 4294967296, which beats major 0 with minor 5000.
            double newVersion = pVersionNumberMajor * 4294967296.0 + pVersionNumberMinor;
            double currentVersion = this.CurrentVersionNumberMajor * 4294967296.0 + this.CurrentVersionNumberMinor;

            if (newVersion > currentVersion)
            {
                // Default update page, which the updateURL element under installConfig in
                // custom.xml can replace.
                string updateURL = "http://updates.example/update";

                if (File.Exists(Path.Combine(Application.StartupPath, "custom.xml")))
                {
                    XmlDocument aDocument = new XmlDocument();
                    aDocument.XmlResolver = null;
                    aDocument.Load(Path.Combine(Application.StartupPath, "custom.xml"));

                    XmlNode custom = aDocument.SelectSingleNode("descendant::custom");
                    if (custom != null)
                    {
                        XmlNode installConfig = custom.SelectSingleNode("descendant::installConfig");
                        if (installConfig != null)
                        {

                            XmlNode xpathUpdateURL = installConfig.SelectSingleNode("descendant::updateURL");
                            if (xpathUpdateURL != null)
                            {
                                updateURL = xpathUpdateURL.InnerText;
                            }
                        }
                    }
                }

                // Add Lang and Code
                if (updateURL.Contains("?"))
                {
                    // pcode is joined with "&" when the address already has a query and with "?"
                    // otherwise, and wtlang always follows with "&". For example, a base with no
                    // query becomes base?pcode=X&wtlang=Y. Both values come from the form's m
                    // member.
                    updateURL = updateURL + "&pcode=" + this.fbox.m.StartupLicenceCheck();
                }
                else
                {
                    updateURL = updateURL + "?pcode=" + this.fbox.m.StartupLicenceCheck();
                }
                updateURL = updateURL + "&wtlang=" + this.fbox.m.GetLang();

                try
                {
                    // Process.Start hands the address to the shell's default handler; a failure is
                    // logged and the method returns without rethrowing.
                    System.Diagnostics.Process.Start(updateURL);
                }
                catch (Exception e)
                {
                    string sTrace = "Error 982720: " + e.ToString();
                    string sError = "Error 982720: " + e.Message;
                    Trace.WriteLine(sError, sTrace, false);
                    return;
                }

            }
        }

        public void Quit()
        {
            // Follows the same shutdown path as an "exit" event from the form.
            Exit();
        }

        void fbox_fBoxEvent(object sender, string pEventName, string pValue)
        {
            // Event names are compared without regard to case, and any other name is ignored.
            // "restarting" only sets bExit; it neither hides the form nor exits.
            switch (pEventName.ToLower())
            {
                case "exit":
                    Trace.WriteLine("Exit requested");
                    this.Exit();
                    break;
                case "restarting":
                    Trace.WriteLine("Restart requested");
                    bExit = true;
                    break;
            }
        }

        // Public Externals
        public string getFilename()
        {
            // The externals forward straight to the form and dereference fbox without a check, so
            // a form must already exist.
            return fbox.getFilename();
        }

        public void setFilename(string pFilename)
        {
            // Loading a file goes through the form's LoadXML.
            fbox.LoadXML(pFilename);
        }

        public void setPagenumber(int pPagenumber)
        {
            fbox.GoToSlide( pPagenumber);
        }

        public void Reset()
        {
            fbox.Reset();
        }

    }
}
