/*
 * Starts the application as a single instance and turns the command line into the settings for the
 * main form. Main first sets a global option in a native library and ensures the data and log
 * folders exist. It then tries to take a named mutex. If that fails, it brings the running
 * instance's window to the front, forwards certain first arguments to it, and exits. Otherwise it
 * parses every argument into settings, calls OpenForm unless a kill switch is present, and
 * releases the mutex afterwards.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace Lorvator.WizTeach.Main
{
    static class Program
    {
        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int IsIconic(IntPtr hWnd);

        const int SW_RESTORE = 9;

        /// <summary>
        /// The name is shared across processes: the start that obtains this mutex runs the app, and
        /// any later start hands off to it.
        /// </summary>
        static Mutex _mutex = new Mutex(false, "Lorvator_WizTeach");

        [DllImport("f_in_box.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int FPC_SetGlobalOption(int dwOption, int dwValue);

        const int DEF_FINBOX_GLOBAL_OPTION__MINIMIZE_MEMORY = 1;     //!< Save memory (0 - disable, 1 - enable)

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // This call comes before anything else, so the option is set before the native library
            // is used elsewhere.
            FPC_SetGlobalOption(DEF_FINBOX_GLOBAL_OPTION__MINIMIZE_MEMORY, 1);

            // DataFilePath is the folder passed to OpenForm, under the machine-wide application
            // data folder rather than a per-user one.
            string DataFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvator\\WizTeach");
            string LogFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvator\\WizTeach\\Logs");

            // These folders are created before the instance check, so even a start that
            // immediately hands off leaves them in place.
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Lorvator"))
                 Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Lorvator");

            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Lorvator\\WizTeach"))
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Lorvator\\WizTeach");

            if (!Directory.Exists(LogFolderPath))
                Directory.CreateDirectory(LogFolderPath);

            try
            {
                // Waits up to one second for the mutex. A false result means another process still
                // holds it.
                if (!_mutex.WaitOne(1000, false))
                {
                    IntPtr hWnd = IntPtr.Zero;
                    Process thisProc = Process.GetCurrentProcess();
                    Process[] procs = Process.GetProcessesByName(thisProc.ProcessName);

                    foreach (Process proc in procs)
                    {
                        // The check skips this process and processes that share the name but run a
                        // different executable file. It also requires a main window. MainModule
                        // can throw for a process that cannot be inspected, which the general
                        // catch below turns into an exit.
                        if (proc.Id != thisProc.Id && proc.MainModule.FileName == thisProc.MainModule.FileName && proc.MainWindowHandle != IntPtr.Zero)
                        {
                            hWnd = proc.MainWindowHandle;

                            if (IsIconic(hWnd) != 0)
                            {
                                ShowWindow(hWnd, SW_RESTORE);
                            }
                            SetForegroundWindow(hWnd);

                            // Only args[0] is forwarded, and only if it contains one of the listed
                            // substrings, matched case-insensitively.
                            if (args.Length > 0)
                            {
                                string messageBody = args[0];
                                if (messageBody.ToLower().Contains(".wtz") || messageBody.ToLower().Contains(".qwv") || messageBody.ToLower().Contains(".flv") || messageBody.ToLower().Contains("tool=") || messageBody.ToLower().Contains("exit") || messageBody.ToLower().Contains("close") || messageBody.ToLower().Contains("kill"))
                                {
                                    MessageHelper myMessageHelper = new MessageHelper();
                                    // The window handle is narrowed to an int and sent with 0 and
                                    // the raw argument text.
                                    myMessageHelper.sendWindowsStringMessage(hWnd.ToInt32(), 0, messageBody);
                                }
                            }
                        }
                    }
                    // This start ends after scanning every matching process, whether or not one
                    // was found.
                    return;
                }
            }
            catch (AbandonedMutexException) { }
            catch (Exception)
            {
                // another instance holds the mutex: this start ends here
                return;
            }

            // Each argument is tested against every pattern, so one argument can set several
            // values. A later argument overwrites an earlier one.
            API myAPI = new API();

            string arg_Tool = "";
            string arg_Mode = "";
            string arg_Lesson = "";
            string arg_Qwv = "";
            string arg_Auth = "";
            string CommandLineDebugPlayer = "";

            bool arg_Kill = false, isDebugMode = false, noControlBar = false;
            
            if (args.Length > 0)
            {
                int screenNo = 0;

                foreach (string arg in args)
                {
                    if (arg.ToLower().Contains("tool="))
                    {
                        // The value is everything after the first '='. For example, "tool=draw"
                        // gives an index of 5 and a length of 9 - 5 = 4, which yields "draw".
                        int arg_Tool_Index = arg.IndexOf("=") + 1;
                        arg_Tool = arg.Substring(arg_Tool_Index, (arg.Length - (arg_Tool_Index)));
                    }
                    if (arg.ToLower().Contains("mode="))
                    {
                        int arg_Mode_Index = arg.IndexOf("=") + 1;
                        arg_Mode = arg.Substring(arg_Mode_Index, (arg.Length - (arg_Mode_Index)));
                    }
                    if (arg.ToLower().Contains("screen="))
                    {
                        int arg_Screen_Index = arg.IndexOf("=") + 1;
                        // A non-numeric screen value is ignored, and screenNo keeps its previous
                        // value, which starts at 0.
                        try
                        { screenNo = Convert.ToInt32(arg.Substring(arg_Screen_Index, (arg.Length - (arg_Screen_Index)))); }
                        catch { }
                    }
                    if (arg.ToLower().Contains(".wtz"))
                        arg_Lesson = arg;

                    if (arg.ToLower().Contains(".qwv") || arg.ToLower().Contains(".flv"))
                        arg_Qwv = arg;

                    if (arg.ToLower().Contains("/hc"))
                        arg_Auth = "HC";
                    if (arg.ToLower().Contains("/ap"))
                        arg_Auth = "AP";
                    if (arg.ToLower().Contains("/debug"))
                    {
                        isDebugMode = true;
                        try
                        {
                            // For "/debug=C:\p.exe", the index is 0 + 7 = 7 and the rest of the
                            // argument becomes the player path. A bare "/debug" gives 6, which is
                            // not less than its length, so only the debug flag is set.
                            int index = arg.ToLower().IndexOf("/debug=") + 7;
                            if (arg.Length > index)
                            {
                                CommandLineDebugPlayer = arg.Substring(index, (arg.Length - (index)));
                            }
                        }
                        catch (Exception)
                        { MessageBox.Show("Please check the parameter formatting /debug=\"location\"" ); }
                    }
                    if (arg.ToLower().Contains("/player") || arg.ToLower().Contains("/student"))
                        noControlBar = true;

                    if (arg.ToLower().Contains("/kill"))
                        arg_Kill = true;
                
                }
                // With /kill, no form is opened and the process goes straight to releasing the
                // mutex.
                if(!arg_Kill)
                    myAPI.OpenForm(DataFilePath, arg_Tool, arg_Mode, arg_Lesson, arg_Qwv, arg_Auth, isDebugMode, CommandLineDebugPlayer, noControlBar, screenNo);
            }
            else
            {
                myAPI.OpenForm(DataFilePath);
            }
            // The mutex is released only after OpenForm returns, so other starts keep handing off
            // until then.
            _mutex.ReleaseMutex();
        }
    }
}
