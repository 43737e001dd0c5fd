// Stand-in for the f_in_box Flash player library: no Flash player runs here. The control writes each
// message the host sends to the movie on standard output, one line each, and plays the movie's part
// from standard input: each line read is an ExternalInterface request, raised as the movie's call.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace f_in_box__lib
{
    public class AxCode
    {
        private readonly byte[] code;

        /// <summary>The Flash player installed on the system</summary>
        public AxCode()
        {
            code = new byte[0];
        }

        /// <summary>A Flash player read from a stream</summary>
        public AxCode(Stream pCode)
        {
            MemoryStream aStream = new MemoryStream();
            pCode.CopyTo(aStream);
            code = aStream.ToArray();
        }

        public int Length
        {
            get { return code.Length; }
        }
    }

    public class f_in_box__control : Control
    {
        public delegate string FlashCallHandler(object sender, string pRequest);
        public event FlashCallHandler OnFlashCall;

        private static f_in_box__control current;
        private static Thread movieReader;

        public f_in_box__control(AxCode pCode)
        {
            Console.Out.WriteLine("Player: " + (pCode.Length == 0 ? "system" : pCode.Length + " bytes"));
            current = this;
        }

        public void LoadMovie(string pPath)
        {
            Console.Out.WriteLine("LoadMovie: " + pPath + (File.Exists(pPath) ? "" : " (not found)"));
        }

        /// <summary>A message from the host to the movie</summary>
        public void CallFunction(string pRequest)
        {
            Console.Out.WriteLine(pRequest.Replace("\r", "").Replace("\n", ""));
        }

        /// <summary>The movie's call: the host's handler answers it</summary>
        public string FlashCall(string pRequest)
        {
            string answer = "";
            if (OnFlashCall != null)
            {
                answer = OnFlashCall(this, pRequest);
            }
            return answer;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (movieReader == null)
            {
                movieReader = new Thread(ReadMovieCalls);
                movieReader.IsBackground = true;
                movieReader.Start();
            }
        }

        private static void ReadMovieCalls()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string request = line;
                f_in_box__control player = current;
                if (request.Trim() == "" || player == null || !player.IsHandleCreated)
                {
                    continue;
                }
                player.BeginInvoke((MethodInvoker)delegate
                {
                    Console.Out.WriteLine("Answer: " + player.FlashCall(request));
                });
            }
        }
    }
}
