/*
 * Replaces Console.Out with a StringWriter when constructed and puts the original back on Dispose,
 * so everything the host prints in between is captured. Messages pumps the message loop and then
 * turns each FlashSetValue invoke line into "event=value". The assembly attribute turns off
 * parallel tests, since the console writer and the open forms are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvator.WizTeach.Tests
{
    /// <summary>
    /// Reads what the player stand-in printed: the messages the host sent to the movie
    /// </summary>
    public class Player : IDisposable
    {
        /// <summary>
        /// The writer that was current at construction, which Dispose restores.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();

        public Player()
        {
            Console.SetOut(output);
        }

        public string Output
        {
            get { return output.ToString(); }
        }

        /// <summary>Each FlashSetValue as "event=value" (the element's name, for Command)</summary>
        public List<string> Messages()
        {
            Pump();
            return Messages(Output);
        }

        /// <summary>Each FlashSetValue that pOutput holds, as "event=value"</summary>
        public static List<string> Messages(string pOutput)
        {
            List<string> messages = new List<string>();
            // The first string element of each invoke holds escaped XML around an event element.
            // The result joins the event's name attribute with the text of its first child, such
            // as "GoToSlide=3". An event with no child node would throw here.
            foreach (string line in pOutput.Split('\n').Where(l => l.StartsWith("<invoke name=\"FlashSetValue\"")))
            {
                XmlDocument invoke = new XmlDocument();
                invoke.LoadXml(line);
                XmlDocument value = new XmlDocument();
                value.LoadXml(invoke.SelectSingleNode("//string").InnerText);
                XmlElement evt = (XmlElement)value.SelectSingleNode("//event");
                messages.Add(evt.GetAttribute("name") + "=" + evt.FirstChild.InnerText);
            }
            return messages;
        }

        /// <summary>
        /// Runs Windows message processing for about 300 ms in 10 ms steps, so work posted to the
        /// UI thread completes before output is read.
        /// </summary>
        public static void Pump()
        {
            DateTime end = DateTime.Now.AddMilliseconds(300);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }
}
