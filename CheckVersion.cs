using System;
using System.Net;
using System.Threading;
using System.Xml;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach
{
    /// <summary>
    /// Reads the newest version from the update site's XML, encoded as Encode does
    /// </summary>
    public class CheckVersion
    {
        public delegate void CloseEventHandler(object sender, double pVersionNumberMajor, double pVersionNumberMinor);
        public event CloseEventHandler CloseEvent;

        /// <summary>
        /// Downloads the XML at pUri on a worker thread and raises CloseEvent on the calling thread, from its
        /// message loop (Mono's WindowsFormsSynchronizationContext posts to the thread that made the first control)
        /// </summary>
        public void Run(Uri pUri)
        {
            double[] version = null;
            Thread worker = new Thread(delegate () { version = Read(pUri); });
            worker.IsBackground = true;
            worker.Start();

            System.Windows.Forms.Timer finished = new System.Windows.Forms.Timer();
            finished.Interval = 10;
            finished.Tick += delegate
            {
                if (!worker.IsAlive)
                {
                    // The timer is disposed before the event is raised, so CloseEvent fires
                    // exactly once per Run.
                    finished.Dispose();
                    OnCloseEvent(version);
                }
            };
            finished.Start();
        }

        /// <summary>
        /// A version as CloseEvent gives it: major * 65536 + minor and build * 65536 + revision (a missing part is 0)
        /// </summary>
        public static double[] Encode(Version pVersion)
        {
            // Missing build or revision parts (-1) count as 0. For example, 2.5 gives [131077, 0].
            return new double[] {
                pVersion.Major * 65536.0 + pVersion.Minor,
                Math.Max(pVersion.Build, 0) * 65536.0 + Math.Max(pVersion.Revision, 0) };
        }

        private double[] Read(Uri pUri)
        {
            try
            {
                XmlDocument aDocument = new XmlDocument();
                aDocument.XmlResolver = null;
                using (WebClient client = new WebClient())
                {
                    aDocument.LoadXml(client.DownloadString(pUri));
                }
                // Expects the first version element anywhere in the document. Surrounding
                // whitespace is trimmed before parsing.
                return Encode(new Version(aDocument.SelectSingleNode("descendant::version").InnerText.Trim()));
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error CheckVersion: " + e.Message);
                // Any failure, whether network, missing element or bad format, reports 0,0, which
                // API never treats as newer.
                return new double[] { 0, 0 };
            }
        }

        private void OnCloseEvent(double[] pVersion)
        {
            // With no subscriber the result is dropped.
            if (CloseEvent != null)
            {
                CloseEvent(this, pVersion[0], pVersion[1]);
            }
        }
    }
}
