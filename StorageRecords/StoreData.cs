/*
 * Keeps an XML record of files in a folder under the user's temp directory, one File element per
 * location holding its name, last-write time, extension and size. The constructor only computes
 * the paths. Store creates the folders and document on first use, or else replaces the record that
 * has the same Location. The Delete overloads clear every record or those matching one location.
 * Each call loads, edits and saves the whole file, so no document is held between calls, and the
 * Delete methods need the file to exist already.
 */
using System;
using System.Text;

namespace Lorvator.WizTeach.StorageRecords
{
    public class StoreData
    {
        private string root = "";
        private string rootLorvator = "";
        private string rootLorvatorWizTeach = "";
        private string xmlfile = "";

        /// <summary>
        /// Only builds paths here; no folder or file is created until Store runs.
        /// </summary>
        public StoreData()
        {
            root = System.IO.Path.GetTempPath();
            rootLorvator = System.IO.Path.Combine(root, "Lorvator");
            rootLorvatorWizTeach = System.IO.Path.Combine(rootLorvator, "WizTeach");
            xmlfile = System.IO.Path.Combine(rootLorvatorWizTeach, "Store.xml");
        }

        /// <summary>
        /// Builds an XPath string literal for the given value,
        /// whatever quote characters it holds.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null)
            {
                value = "";
            }
            // With no single quote in the value, single quotes can enclose it directly.
            if (value.IndexOf('\'') < 0)
            {
                return "'" + value + "'";
            }
            // The value holds a single quote but no double quote, so double quotes enclose it
            // instead.
            if (value.IndexOf('"') < 0)
            {
                return "\"" + value + "\"";
            }
            // The value holds both kinds, so it is split at each single quote and rejoined with
            // concat. For example, a'b"c becomes concat('a', "'", 'b"c').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Stores the location passed as parameters
        /// in the xml file.
        /// </summary>
        /// <param name="sLocation">Location to be stored</param>
        public void Store(string sLocation)
        {
            //declares the xmlfile
            System.IO.FileInfo myfile = new System.IO.FileInfo(xmlfile);
            System.IO.FileInfo myfileinfo = new System.IO.FileInfo(sLocation);

            //now we try to find any information about
            //the file
            string fileName = myfileinfo.Name;
            string fileType = myfileinfo.Extension;
            // Uses the last-write time, formatted with the current culture, although the variable
            // and attribute are named for a date.
            string fileCreationDate = myfileinfo.LastWriteTime.ToString();
            string fileSize = string.Empty;
            // Sizes below 1024000 bytes are shown in whole KB and larger ones in whole MB, both by
            // integer division. For example, 5000 bytes gives 4KB, and 3000000 bytes gives
            // 3000000/1024/1024 = 2MB.
            if (myfileinfo.Length < 1024000)
            {
                long f = myfileinfo.Length / 1024;
                fileSize = f.ToString() + "KB";
            }
            else
            {
                fileSize = (myfileinfo.Length / 1024 / 1024).ToString() + "MB";
            }

            // The Name attribute drops the extension because the Type attribute holds it.
            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);



            // On first use a new document is built with the declaration, the root element and this
            // single record.
            if (myfile.Exists == false)
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlDeclaration decl;
                decl = doc.CreateXmlDeclaration("1.0", null, null);
                decl.Encoding="UTF-8";
                decl.Standalone = "yes";
                System.Xml.XmlElement root;
                root=doc.DocumentElement;
                // DocumentElement is still null here, so the declaration becomes the first node,
                // ahead of the root added next.
                doc.InsertBefore(decl,root);
                System.Xml.XmlElement RootElement = doc.CreateElement("WizTeachRecordedData");
                doc.AppendChild(RootElement);
                System.Xml.XmlElement childElement=doc.CreateElement("File");
                childElement.SetAttribute("Name", fileName);
                childElement.SetAttribute("Date", fileCreationDate);
                childElement.SetAttribute("Location", sLocation);
                childElement.SetAttribute("Type", fileType);
                childElement.SetAttribute("Size", fileSize);
                RootElement.AppendChild(childElement);
                // The folders must exist before Save can write the file into them.
                if (System.IO.Directory.Exists(rootLorvator) == false)
                {
                    System.IO.Directory.CreateDirectory(rootLorvator);
                }
                if (System.IO.Directory.Exists(rootLorvatorWizTeach) == false)
                {
                    System.IO.Directory.CreateDirectory(rootLorvatorWizTeach);
                }
                doc.Save(xmlfile);
            }
            else
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(xmlfile);
                System.Xml.XmlNode Root = doc.SelectSingleNode("descendant::WizTeachRecordedData");
                // Finds an existing record for the same location, so that the new record replaces
                // it rather than duplicating it. The replacement is appended at the end with fresh
                // size and date values.
                System.Xml.XmlNode xNode = Root.SelectSingleNode("descendant::" + "File[@Location=" + XPathLiteral(sLocation) + "]");
                if (xNode != null)
                {
                    // Only the first matching record is removed here.
                    Root.RemoveChild(xNode);
                }
                if (Root != null)
                {
                    System.Xml.XmlElement childElement = doc.CreateElement("File");
                    childElement.SetAttribute("Name", fileName);
                    childElement.SetAttribute("Date", fileCreationDate);
                    childElement.SetAttribute("Location", sLocation);
                    childElement.SetAttribute("Type", fileType);
                    childElement.SetAttribute("Size", fileSize);
                    Root.AppendChild(childElement);
                }
                doc.Save(xmlfile);
            }
        }

        /// <summary>
        /// Deletes all the records in the xml file
        /// </summary>
        public void Delete()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(xmlfile);
            System.Xml.XmlNode Root = doc.SelectSingleNode("descendant::WizTeachRecordedData");
            if (Root != null)
            {
                // RemoveAll drops the root's children and attributes but keeps the element itself,
                // so a later Store still finds it.
                Root.RemoveAll();
            }
            doc.Save(xmlfile);
        }

        /// <summary>
        /// Deletes particular record which matches the above
        /// parameter in the xml file
        /// </summary>
        /// <param name="file">Record to be deleted from the xml file</param>
        public void Delete(string file)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(xmlfile);
            System.Xml.XmlNode Root = doc.SelectSingleNode("descendant::WizTeachRecordedData");
            if (Root != null)
            {
                // Unlike Store, this removes every record whose Location matches, not just the
                // first.
                System.Xml.XmlNodeList xList = Root.SelectNodes("descendant::" + "File[@Location=" + XPathLiteral(file) + "]");
                foreach (System.Xml.XmlNode x in xList)
                {                    
                    Root.RemoveChild(x);
                }
                // The file is rewritten only when the root element was found.
                doc.Save(xmlfile);
            }
        }
    }
}
