/*
 * Holds an event name, an element name and a value, and turns them into a small XML fragment
 * through ToString.
 */
using System.Text;
using System.Xml;

namespace Lorvator.WizTeach.FlashBox
{
    public class FlashSetValue
    {
        private string _eventName = "";
        private string _element = "";
        private string _value = "";

        public string EventName
        {
            get { return _eventName; }
            set { _eventName = value; }
        }

        public string Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override string ToString()
        {
            // The writer writes into sw through a StringWriter, so once Flush and Close run the
            // builder holds the whole fragment; for EventName "play", Element "url", Value "a.swf"
            // the result is <lorvator><flashplayer version="2.0"><event
            // name="play"><url>a.swf</url></event></flashplayer></lorvator>.
            StringBuilder sw = new StringBuilder();
            XmlTextWriter writer = new XmlTextWriter(new System.IO.StringWriter(sw));

            writer.WriteStartElement("lorvator");
            writer.WriteStartElement("flashplayer");
            writer.WriteAttributeString("version", "2.0");

            writer.WriteStartElement("event");

            // Nulls are replaced in the stored fields themselves, so the getters return ""
            // afterwards.
            if (_eventName == null)
            {
                _eventName = "";
            }

            writer.WriteAttributeString("name", _eventName);

            if (_element == null)
            {
                _element = "";
            }

            if (_value == null)
            {
                _value = "";
            }
            // Element becomes the tag name of the single child inside event, with Value as its
            // text.
            writer.WriteElementString(_element, _value);

            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.Flush();
            writer.Close();

            return sw.ToString();

        }

    }
}
