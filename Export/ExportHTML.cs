/*
 * Exports a list of slide images as a small HTML lesson site. The site is a folder holding an
 * index.html page plus support files unpacked from a zip archive embedded in the assembly. The
 * work is staged in a temporary folder, which is then copied next to the chosen save location. The
 * constructor runs the whole export: it asks for or receives the target path, and shows a
 * frmProgressBar sized to the image count. It unpacks the embedded zip through ExtractZip and
 * copies and links each image. Finally it writes the page and copies the staged tree out.
 */
using System;
using System.Linq;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Reflection;
using Lorvator.WizTeach.Logging;
using System.Security;
using System.Windows.Forms;

namespace Lorvator.WizTeach.Export
{
    /// <summary>
    /// Has no public state; creating an instance performs one export and any failure is logged from
    /// inside the constructor.
    /// </summary>
    public class ExportHTML
    {
        private frmProgressBar pBar;
        /// <summary>
        /// Shared staging folder under the user's temp path, deleted and recreated on each export,
        /// so every run starts from an empty tree.
        /// </summary>
        private static string zipdir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "HTML_temp");
        /// <summary>
        /// Base path without extension; ".zip" is appended wherever the temporary archive copy is
        /// written, read or deleted.
        /// </summary>
        String outputtempzip = System.IO.Path.Combine(ExportHTML.zipdir, "file");
        /// <summary>
        /// Stays empty when the user cancels the dialog, which skips the whole export.
        /// </summary>
        private string savelocation = "";

        /// <summary>
        /// images[0] is either the literal string "null", meaning ask the user for a path, or the
        /// target .html path; the remaining entries are slide image paths, numbered from 1 in array
        /// order.
        /// </summary>
        public ExportHTML(string[] images)
        {

            try
            {

                //Get the save location
                if (images[0] == "null")
                {
                    // An empty images array fails on the images[0] read above and lands in the
                    // catch below.
                    SaveFileDialog savefileDialog1 = new SaveFileDialog();

                    savefileDialog1.Filter = "Export to: HTML Document (*.html)|*.html";
                    savefileDialog1.Title = "Save WizTeach Lesson File";

                    //Get html file path from the file dialog
                    if (savefileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        savelocation = savefileDialog1.FileName;
                    }
                }
                else
                {
                    savelocation = images[0];
                }





                // A cancelled dialog leaves savelocation as "", so nothing is created or deleted.
                if (savelocation != null && savelocation != "")
                {

                    // From here on the array is treated as image paths only.
                    images = (string[])ExportPPT.RemoveAt(images, 0);

                    // One step for unpacking the archive plus one per image, so the last image
                    // fills the bar exactly: with 3 images the maximum is 4.
                    pBar = new frmProgressBar((images.Length + 1));

                    if (Directory.Exists(ExportHTML.zipdir))
                    {
                        Directory.Delete(ExportHTML.zipdir, true);
                    }
                    Directory.CreateDirectory(ExportHTML.zipdir);

                    Assembly assem = Assembly.GetExecutingAssembly();
                    // The embedded archive is copied to disk first because ExtractZip reads the
                    // archive from outputtempzip + ".zip", not from this stream.
                    Stream resourceStream = assem.GetManifestResourceStream("Lorvator.WizTeach.Export.ExportHTML.zip");
                    int data;

                    byte[] inData = new byte[1024 * 32];

                    using (Stream outStream = new FileStream(outputtempzip + ".zip", FileMode.Create))
                    {
                        while ((data = resourceStream.Read(inData, 0, inData.Length)) > 0)
                        {
                            outStream.Write(inData, 0, data);
                        }
                    }

                    pBar.Show();

                    // Unpacks into zipdir, next to the temporary archive copy itself.
                    this.ExtractZip(resourceStream);
                    resourceStream.Dispose();
                    // First of images.Length + 1 steps: with 3 images the bar shows 25%.
                    pBar.Value(1);

                    FileInfo fi = new FileInfo(savelocation);

                    string links = "";
                    string imageItems = "";
                    int increment = 1;
                    // increment is both the slide number in file names and anchors and, after
                    // being raised, the next progress step; the last image reaches
                    // Value(images.Length + 1), i.e. 100%.
                    foreach (string image in images)
                    {

                        // Each link targets the id given to the matching img on the next line, so
                        // the numbers must stay in step.
                        links += "               \t\t <li><a href='#slideNum_" + increment + "'>" + increment + "</a></li>\r\n";
                        imageItems += "               \t\t <li><img id='slideNum_" + increment + "' src='files/slide" + increment + ".jpg' /></li>\r\n";
                        // Writes into the files folder, which must come from the extracted
                        // archive; if it is absent the copy throws and the catch ends the export.
                        File.Copy(image, System.IO.Path.Combine(ExportHTML.zipdir, "files/slide" + increment + ".jpg"), true);
                        increment++;
                        pBar.Value(increment);
                    }



                    // The page expects files/style.css and files/mootools-smoothscroll.js from the
                    // archive; the heading is the save file name with its extension, e.g.
                    // "Lesson1.html".
                    string page = "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>\r\n" +
                               "<html xmlns='http://www.w3.org/1999/xhtml'>\r\n" +
                               "<head>\r\n" +
                               "<meta http-equiv='Content-Type' content='text/html; charset=utf-8' />\r\n" +
                               "\r\n" +
                               "<title>WizTeach Lesson Overview</title>\r\n" +
                               "\r\n" +
                               "<link rel='stylesheet' type='text/css' href='files/style.css' />\r\n" +
                               "\r\n" +
                               "<script type='text/javascript' src='files/mootools-smoothscroll.js'></script> \r\n" +
                               "<script type='text/javascript'>window.addEvent('domready',function() { new SmoothScroll({ duration: 700 }); });</script> \r\n" +
                               "\r\n" +
                               "</head>\r\n" +
                               "\r\n" +
                               "<body>\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "\t<div id='container'>\r\n" +
                               "    \r\n" +
                               "    \t\t<div id='header'></div>\r\n" +
                               "\r\n" +
                               "    \t\t<div id='content'>\r\n" +
                               "            \r\n" +
                               "            \t\r\n" +
                               "                <h1>" + fi.Name + "</h1>\r\n" +
                               "            \r\n" +
                               "            \t\r\n" +
                               "                <ul id='lessonLinks'> \r\n" +
                               "" + links + "                     \r\n" +
                               "                     \r\n" +
                               "                     <div class='clear'></div>\r\n" +
                               "                \r\n" +
                               "                </ul> \r\n" +
                               "                \r\n" +
                               "                \r\n" +
                               "                <ul id='lessonImages'>\r\n" +
                               "                \r\n" +
                               "" + imageItems + "                     \r\n" +
                               "                     <li class='top'><a href='#lessonLinks'></a></li>\r\n" +
                               "                 \r\n" +
                               "                </ul>          \r\n" +
                               "            \r\n" +
                               "            \r\n" +
                               "            \r\n" +
                               "            \r\n" +
                               "            </div>\r\n" +
                               "    \r\n" +
                               "    \t\t<div id='footer'></div>\r\n" +
                               "\r\n" +
                               "\t</div>\r\n" +
                               "\r\n" +
                               "</body>\r\n" +
                               "</html>";

                    StreamWriter mySWriter1 = new StreamWriter(System.IO.Path.Combine(ExportHTML.zipdir, "index.html"));
                    mySWriter1.Write(page);
                    mySWriter1.Close();

                    // Must run before the copy loop, otherwise the temporary archive would be
                    // copied into the exported folder.
                    File.Delete(outputtempzip + ".zip");

                    // The export goes into a folder named after the chosen file, e.g.
                    // C:\Out\Lesson1.html gives C:\Out\Lesson1\index.html; no file is written at
                    // the chosen path itself.
                    string foldername = System.IO.Path.Combine(fi.DirectoryName, System.IO.Path.GetFileNameWithoutExtension(fi.FullName));

                    // copied, not moved: the folder may be on another drive or hold an earlier export
                    foreach (string tempFile in Directory.GetFiles(ExportHTML.zipdir, "*", SearchOption.AllDirectories))
                    {
                        // Strips the staging root and its separator, e.g.
                        // ...\HTML_temp\files\slide1.jpg becomes files\slide1.jpg under
                        // foldername.
                        string savedFile = System.IO.Path.Combine(foldername, tempFile.Substring(ExportHTML.zipdir.Length + 1));
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(savedFile));
                        File.Copy(tempFile, savedFile, true);
                    }
                    Directory.Delete(ExportHTML.zipdir, true);
                    pBar.Hide();
                    pBar.Dispose();

                }


            }
            catch (Exception ex)
            {
                string LogMessage = "Error 34719: " + ex.ToString();
                string FriendlyMessage = "Error 34719: " + ex.Message;

                // Passes both the short and the full exception text with the shared error code.
                Trace.WriteLine(FriendlyMessage, LogMessage, true);
                //Make the progress bar disappear
                if (pBar != null)
                {
                    pBar.Hide();
                    pBar.Dispose();
                }

            }

        }

        /// <summary>
        /// Reads outputtempzip + ".zip" entry by entry and recreates each entry under the HTML_temp
        /// temp folder, creating folders as their paths appear.
        /// </summary>
        public void ExtractZip(Stream _zipStream)
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "HTML_temp");

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(outputtempzip + ".zip")))
            {

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {


                    // Entry names are relative paths inside the archive; directory entries yield
                    // an empty file name and only create their folder.
                    string directoryName = System.IO.Path.GetDirectoryName(theEntry.Name);
                    string fileName = System.IO.Path.GetFileName(theEntry.Name);

                    // create directory 
                    if (directoryName.Length > 0 && !Directory.Exists(System.IO.Path.Combine(dir, directoryName)))
                    {
                        Directory.CreateDirectory(System.IO.Path.Combine(dir, directoryName));
                    }


                    if (fileName != String.Empty)
                    {
                        try
                        {
                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }
                            // File.Create overwrites, so an entry repeated in the archive keeps
                            // its last copy.
                            using (FileStream streamWriter = File.Create(System.IO.Path.Combine(dir, theEntry.Name)))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];

                                while (true)
                                {
                                    // Reads the current entry's data in 2048-byte blocks until
                                    // Read returns 0 at the entry's end.
                                    size = s.Read(data, 0, data.Length);

                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                streamWriter.Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing entry is logged and skipped, so the export goes on with
                            // that file missing.
                            string LogMessage = "Error 27685: " + ex.ToString();
                            Trace.WriteLine(LogMessage);
                        }

                    }
                }
                s.Dispose();
            }


        }


    }
}
