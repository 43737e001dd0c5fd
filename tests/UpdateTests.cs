/*
 * Tests that CheckVersion fetches an XML update document over HTTP and reports its version through
 * CloseEvent as two numbers, each packing two dotted parts as first*65536+second. A local
 * HttpListener on a free loopback port serves three paths. Check waits for the event, and after
 * the listener stops the same check must report zeros.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class UpdateTests
    {
        private static double[] Check(Uri pUri)
        {
            double[] version = null;
            CheckVersion cv = new CheckVersion();
            cv.CloseEvent += delegate (object sender, double major, double minor) { version = new double[] { major, minor }; };
            cv.Run(pUri);
            // Returns null if CloseEvent does not fire within 20 seconds, so the assertion fails
            // instead of hanging.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (version == null && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return version;
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick an unused port, which is released at once so HttpListener
            // can claim it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void CheckVersionReadsTheSitesVersionAndAnswersZeroOnFailure()
        {
            int port = FreePort();
            HttpListener site = new HttpListener();
            site.Prefixes.Add("http://127.0.0.1:" + port + "/");
            site.Start();
            Thread server = new Thread(delegate ()
            {
                while (true)
                {
                    HttpListenerContext request;
                    try
                    {
                        request = site.GetContext();
                    }
                    catch (Exception)
                    {
                        // GetContext throws once site.Stop runs, which ends this loop.
                        return;
                    }
                    string body = request.Request.Url.AbsolutePath == "/Version.xml" ? "<update><version>3.1.2.7</version></update>"
                        : request.Request.Url.AbsolutePath == "/Short.xml" ? "<update><version>3.10</version></update>" : "<update><notes>none</notes></update>";
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    request.Response.OutputStream.Write(data, 0, data.Length);
                    request.Response.Close();
                }
            });
            // A background thread cannot keep the test process alive.
            server.IsBackground = true;
            server.Start();
            try
            {
                Assert.Equal(new double[] { 3 * 65536 + 1, 2 * 65536 + 7 }, Check(new Uri("http://127.0.0.1:" + port + "/Version.xml")));
                Assert.Equal(new double[] { 3 * 65536 + 10, 0 }, Check(new Uri("http://127.0.0.1:" + port + "/Short.xml")));
                Assert.Equal(new double[] { 0, 0 }, Check(new Uri("http://127.0.0.1:" + port + "/Notes.xml")));
            }
            finally
            {
                site.Stop();
            }
            Assert.Equal(new double[] { 0, 0 }, Check(new Uri("http://127.0.0.1:" + port + "/Version.xml")));
        }
    }
}
