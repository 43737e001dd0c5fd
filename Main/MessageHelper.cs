using System;
using System.Runtime.InteropServices;

namespace Lorvator.WizTeach.Main
{
    /// <summary>
    /// Hands a string to another WizTeach window with WM_COPYDATA
    /// </summary>
    public class MessageHelper
    {
        public const int WM_COPYDATA = 0x4A;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// A handle of zero or less sends nothing and returns 0.
        /// </summary>
        public int sendWindowsStringMessage(int hWnd, int wParam, string msg)
        {
            int result = 0;
            if (hWnd > 0)
            {
                COPYDATASTRUCT cds;
                cds.dwData = (IntPtr)100;
                cds.lpData = msg;
                // LPStr marshals the text as an ANSI string with a terminating null. Length + 1
                // equals its byte count only when every character is one ANSI byte.
                cds.cbData = msg.Length + 1;
                // Blocks until the target window has processed the message, then returns its
                // result.
                result = SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
            }
            return result;
        }
    }
}
