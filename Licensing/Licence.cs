using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Lorvator.WizTeach.Licensing
{
    /// <summary>
    /// The licence details kept in LocalApplicationData\Lorvator\WizTeach\Settings.xml
    /// </summary>
    public class Licence
    {
        public static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Lorvator\WizTeach\Settings.xml"); }
        }

        /// <summary>
        /// Writes Settings.xml when it is missing; returns the product code stored there, "" when there is none
        /// </summary>
        public string StartupLicenceCheck()
        {
            if (!File.Exists(SettingsFile))
            {
                // Creates any missing parent folders. Does nothing if they already exist.
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                XmlDocument aDocument = new XmlDocument();
                XmlElement settings = aDocument.CreateElement("settings");
                XmlElement langRef = aDocument.CreateElement("langRef");
                // The file does not exist yet, so this always falls back to the UI culture.
                langRef.InnerText = GetLang();
                settings.AppendChild(langRef);
                aDocument.AppendChild(settings);
                aDocument.Save(SettingsFile);
            }
            // Only langRef is written above, so a freshly created file returns "".
            return ReadSetting("pcode");
        }

        /// <summary>
        /// The language of Settings.xml, else of the user interface
        /// </summary>
        public string GetLang()
        {
            string lang = ReadSetting("langRef");
            // A missing file, a missing element or an empty langRef all fall back to the UI
            // culture.
            if (lang == "")
            {
                lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
            return lang;
        }

        private string ReadSetting(string pName)
        {
            if (!File.Exists(SettingsFile))
            {
                return "";
            }
            XmlDocument aDocument = new XmlDocument();
            aDocument.XmlResolver = null;
            aDocument.Load(SettingsFile);
            // pName goes straight into the XPath, so it must be a plain element name.
            XmlNode node = aDocument.DocumentElement.SelectSingleNode("descendant::" + pName);
            if (node == null)
            {
                return "";
            }
            return node.InnerText;
        }
    }
}
