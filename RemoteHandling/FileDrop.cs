/*
 * Hands an XML command to a separate tray process by writing it as a file in the user's local
 * application data folder. fileDrop first calls CheckLaunchLorvatorTray, which reports whether the
 * process is already running under either of two names or has just been started. The start path
 * comes from the registry or from a set of fixed folders. The command file is written only when
 * that check returns true, and it replaces any earlier command file.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace Lorvator.WizTeach.RemoteHandling
{
    public static class FileDrop
    {
        /// <summary>
        /// Returns false only when no executable exists at the chosen path. The new process is
        /// started without waiting, so true does not mean it is ready yet.
        /// </summary>
        public static bool CheckLaunchLorvatorTray()
        {
            string lApplicationName = "LorvatorTray.exe";
            Process[] lProcesses = Process.GetProcessesByName("LorvatorTray");

            if (lProcesses.Length == 0) {
                lProcesses = Process.GetProcessesByName("LorvatorTray.vshost");
                if (lProcesses.Length == 0) {
                    // When this registry key exists, its InstallPath value alone decides where to
                    // look, and the folder checks below are skipped.
                    RegistryKey lRegKey = Registry.LocalMachine.OpenSubKey(@"Software\Lorvator\ActionPoint");
                    if (lRegKey != null) {
                        Object lPath = lRegKey.GetValue("InstallPath");
                        lRegKey.Close();
                        if (lPath != null) {
                            string lPathName = lPath.ToString();
                            string lFileName = Path.Combine(lPathName, lApplicationName);
                            if (File.Exists(lFileName)) {
                                ProcessStartInfo lProcessStart = new ProcessStartInfo(lFileName);
                                lProcessStart.WorkingDirectory = lPathName;
                                lProcessStart.Arguments = "";
                                Process.Start(lProcessStart);

                                return true;
                            }
                            else {
                                return false;
                            }
                        }
                        else {
                            return false;
                        }
                    }
                    else {
                        // Without the registry key, two fixed install folders are checked in
                        // order, and a third fixed folder is used when neither exists.
                        string lPath = "";
                        string lFileName = "";

                        if (System.IO.Directory.Exists(@"C:\Program Files (x86)\Qwizdom\AP Connect")) {
                            lPath = @"C:\Program Files (x86)\Qwizdom\AP Connect";
                        }
                        else if (System.IO.Directory.Exists(@"C:\Program Files\Lorvator\AP Connect")) {
                            lPath = @"C:\Program Files\Lorvator\AP Connect";
                        }
                        if (lPath == "") {
                            lPath = @"D:\Dev\Lorvator\AP_SVN_USA_2\ActionpointSuite\LorvatorTray\bin\Debug";
                        }
                        lFileName = Path.Combine(lPath, lApplicationName);
                        if (System.IO.File.Exists(lFileName)) {
                            ProcessStartInfo lProcessStart = new ProcessStartInfo(lFileName);
                            lProcessStart.WorkingDirectory = lPath;
                            lProcessStart.Arguments = "";
                            Process.Start(lProcessStart);

                            return true;
                        }
                        else {
                            return false;
                        }
                    }
                }
                else {
                    return true;
                }
            }
            else {
                return true;
            }
        }

        public static void fileDrop(string pXML)
        {
            bool lRunning = CheckLaunchLorvatorTray();
            if (lRunning) {
                string lFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Lorvator\LorvatorCommand.tray");

                // The command is written to the temp folder first and then copied, so the target
                // file is created by one copy rather than built up line by line.
                string lTempFileName = Path.Combine(Path.GetTempPath(), "LorvatorCommand.tray");

                // The old file must be removed because File.Copy without overwrite throws when the
                // target exists. StreamWriter replaces any leftover temp file.
                if (File.Exists(lFileName)) {
                    File.Delete(lFileName);
                }

                TextWriter tw = new StreamWriter(lTempFileName);
                tw.WriteLine(pXML);
                tw.Close();

                File.Copy(lTempFileName, lFileName);
            }
         }

    }

}
