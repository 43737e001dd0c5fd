/*
 * Static shared state and helpers: the current culture and screen, folders under the system temp
 * directory, a foreground-window check, and a queue of event, element and value entries. The path
 * helpers create missing folders on each call before returning a path. SendXmlToFlash only
 * enqueues entries and never sends them itself.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Lorvator.WizTeach.FlashBox
{
    public static class Global
    {
        private static System.Globalization.CultureInfo _theCulture;
        private static Screen _screen;

        /// <summary>
        /// Computed once when the type is first used, as are the Lorvator and WizTeach subfolder
        /// paths built from it.
        /// </summary>
        private static string root = Path.GetTempPath();

        static string rootLorvator = Path.Combine(root, "Lorvator");
        static string rootLorvatorWizTeach = Path.Combine(rootLorvator, "WizTeach");

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        public static bool IsWizTeachActive()
        {
            Process Me = Process.GetCurrentProcess();
           
            bool retBool = false;

            // The lookup by the current process's own name includes this process, so the result
            // rests on whether its main window handle equals the foreground window.
            Process[] ps = Process.GetProcessesByName(Me.ProcessName);
            if (ps.Length > 0)
            {
                if (Me.MainWindowHandle.Equals(GetForegroundWindow()))
                {
                    retBool = true;
                }
            }

            return retBool;
        }

        public static System.Globalization.CultureInfo theCulture
        {
            get { return _theCulture; }
            set { _theCulture = value; }
        }

        /// <summary>
        /// Creates the Lorvator and WizTeach folders, but returns a fixed PNG path directly in the
        /// temp root, so every call yields the same path.
        /// </summary>
        public static string ScreenShotDefaultFilename()
        {
            if (!Directory.Exists(rootLorvator))
            {
                Directory.CreateDirectory(rootLorvator);
            }
            if (!Directory.Exists(rootLorvatorWizTeach))
            {
                Directory.CreateDirectory(rootLorvatorWizTeach);
            }
            string path = Path.Combine(root, "LorvatorWizTeachScreenShot.png");
            return path;
        }

        /// <summary>
        /// Returns the LessonTemp folder under the Lorvator and WizTeach temp folders, creating any
        /// missing level and leaving existing contents in place.
        /// </summary>
        public static string tempWTZfolder()
        {
            if (!Directory.Exists(rootLorvator))
            {
                Directory.CreateDirectory(rootLorvator);
            }
            if (!Directory.Exists(rootLorvatorWizTeach))
            {
                Directory.CreateDirectory(rootLorvatorWizTeach);
            }
            string path = Path.Combine(rootLorvatorWizTeach, "LessonTemp");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }

        public static Screen currentScreen
        {
            get { return _screen; }
            set { _screen = value; }
        }

        /// <summary>
        /// Public, static and without locking, so it is shared by all callers.
        /// </summary>
        public static Queue<FlashSetValue> queue_SendXmlToFlash = new Queue<FlashSetValue>();
        public static void SendXmlToFlash(string pEventName, string pElement, string pValue)
        {
            FlashSetValue fsv = new FlashSetValue();
            fsv.EventName = pEventName;
            fsv.Element = pElement;
            fsv.Value = pValue;
            queue_SendXmlToFlash.Enqueue(fsv);
        }
    }
}
