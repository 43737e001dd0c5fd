using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Lorvator.WizTeach.Logging;

namespace Lorvator.WizTeach.Export
{
	/// <summary>
	/// Exports images to a Word document, one picture a page.
	/// </summary>
	public class ExportWORD
	{
		/// <summary>
		/// The temp folder name is fixed; every export first deletes it and rebuilds it from the
		/// embedded resource. The temp zip file.zip sits inside it and is kept out of the package
		/// by the extension check in AddNodeZip.
		/// </summary>
		string zipdir = Path.Combine( Path.GetTempPath(), "WORD_temp");
		string outputtempzip = Path.Combine( Path.GetTempPath(), "WORD_temp\\file");
		string savelocation = "";

		/// <summary>
		/// The class Constructor.
		/// </summary>
		/// <param name="images">
		/// an array of image files to be converted to a Word file</param>
		public ExportWORD( string[] images )
		{
			// Six steps, matching the Value(1) to Value(6) calls below.
			frmProgressBar progressBar = new frmProgressBar(6);
			// images[0] is either the literal "null", which opens a save dialog, or the
			// destination path; the rest are image paths. A cancelled dialog leaves savelocation
			// empty, and nothing is written. Any exception, including an empty array, is logged as
			// error 14719.
			try
			{
				if (images[0]=="null")
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.Filter = "Export to: Word Document (*.docx)|*.docx";
					saveFileDialog.Title = "Save WizTeach Lesson File";
					if(saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						savelocation = saveFileDialog.FileName;
					}
				}
				else
				{
					savelocation = images[0];
				}
				// Both "null" and "" mean there is no destination; "" is what a cancelled dialog
				// leaves.
				if(savelocation!="null" && savelocation!="")
				{
					//Removes first element in the string array
					images=(string[])RemoveAt(images,0);

					//Deletes existing temporary folder
					if(Directory.Exists(zipdir))
					{
						// Keeps media and parts from an earlier export out of this one. The folder
						// stays after a successful export.
						Directory.Delete(zipdir,true);
					}

					//Gets the desired Word base zip file from the embedded resources
					System.Reflection.Assembly curAsm = System.Reflection.Assembly.GetExecutingAssembly();
					Stream inputZipStream = curAsm.GetManifestResourceStream("Lorvator.WizTeach.Export.ExportWORD.zip");

					//Deletes existing temporary folder
					if(Directory.Exists(Path.Combine( Path.GetTempPath(), "WORD_temp"))) 
					{
						Directory.Delete(Path.Combine( Path.GetTempPath(), "WORD_temp"),true);
					}
					// Must exist before the temp zip is created in it below.
					Directory.CreateDirectory(Path.Combine( Path.GetTempPath(), "WORD_temp"));

					// Transfers Zip byte stream to a Zip File as an intermediate step in order to unzip to a directory
					using (Stream output = new FileStream(outputtempzip + ".zip", FileMode.Create))
					{
						byte[] buffer = new byte[32 * 1024];  // 32K buffer
						int n;
						while ((n = inputZipStream.Read(buffer, 0, buffer.Length)) > 0)
						{
							output.Write(buffer, 0, n);
						}
					}
					progressBar.Show();

					// The argument is not read, and the stream is already at its end after the
					// copy above.
					ExtractZip(inputZipStream);  // Extracts the zip to the temporary folder
					inputZipStream.Dispose();
					// Every edit below needs the extracted files. AddNodeZip must run last because
					// it packs whatever is in zipdir at that moment.
					progressBar.Value(1);

					//Modifies Word package files
					file2_docProps_app(images);
					progressBar.Value(2);

					file4_word_document(images);
					progressBar.Value(3);

					file5_word_rels_document(images);
					progressBar.Value(4);

					add1_word_media(images);
					progressBar.Value(5);

					AddNodeZip();  // Zip up the content in temporary folder
					progressBar.Value(6);

					progressBar.Hide();
					progressBar.Dispose();
				}
			}
			catch(Exception e)
			{
				//Error code hardcoded into the code is as follows: 14719
				string logmessage = "Error 14719: " + e.ToString();
				string errmsg = "Error 14719: " + e.Message;
				Trace.WriteLine(errmsg, logmessage, true);
				progressBar.Hide();
				progressBar.Dispose();
			}
		}

		/// <summary>
		/// Global utility method for deleting elements from a an array 
		/// </summary>
		/// <param name="source">
		/// an array source
		/// </param>
		/// <param name="index">
		/// the index of the element to be deleted
		/// </param>
		/// <returns>an array with a missing element</returns>
		public static Array RemoveAt(Array source, int index)
		{
			if (source == null) 
			{
				throw new System.ArgumentNullException("source");
			}
			if (0 > index || index >= source.Length) 
			{
				throw new System.ArgumentOutOfRangeException("index", index, "index is outside the bounds of source array");
			}
			// Builds a new array of the source's element type, one element shorter; the source is
			// not changed. Example: {"out.docx", "a.jpg"} with index 0 gives {"a.jpg"}.
			Array dest = Array.CreateInstance(source.GetType().GetElementType(), source.Length - 1);
			Array.Copy(source,0,dest,0,index);
			Array.Copy(source, index + 1, dest, index,source.Length - index - 1);

			return dest;
		}

		/// <summary>
		/// Extracts the temporary Zip file to the temporary directory.
		/// </summary>
		/// <param name="_zipStream">the resource stream the temporary Zip file was written from (not read here)</param>
		public void ExtractZip(Stream _zipStream)
		{
			string dir = Path.Combine( Path.GetTempPath(), "WORD_temp");
			// A failing entry is logged as error 17686 and extraction goes on, so a missing part
			// surfaces only when a later step loads it.
			using(ZipInputStream s = new ZipInputStream(File.OpenRead(outputtempzip + ".zip")))
			{
				ZipEntry theEntry;
				while((theEntry = s.GetNextEntry()) != null) 
				{
					string directoryName = Path.GetDirectoryName(theEntry.Name);
					string fileName = Path.GetFileName(theEntry.Name);
					// Top-level entries have an empty directory name. Folder-only entries have an
					// empty file name and stop once their folder is made.
					if(directoryName.Length > 0)
					{
						if(!Directory.Exists(Path.Combine(dir,directoryName)))
						{
							Directory.CreateDirectory(Path.Combine(dir,directoryName));
						}
					}
					if(fileName != String.Empty) 
					{
						try
						{
							if(!Directory.Exists(dir))
							{
								Directory.CreateDirectory(dir);
							}
							using(FileStream streamWriter = File.Create(Path.Combine(dir,theEntry.Name)))
							{
								int size = 2048;
								byte[] data = new byte[2048];
								while(true) 
								{
									// Read returns 0 at the end of the current entry, not of the
									// archive.
									size = s.Read(data, 0,data.Length);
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
						catch(Exception e)
						{
							string logmessage = "Error 17686: " + e.ToString();
							Trace.WriteLine(logmessage);
						}
					}
				}
				s.Dispose();
			}
		}
		/// <summary>
		/// Zips up the files in the temporary directly and base64 encodes it
		/// 
		/// This method is unique from the structural perspective in that it does
		/// not call on any file maniuplation methods (i.e., alter the XML content of the package),
		/// instead it simply performs a zip operation on the files in the temporary directory
		/// and encodes the result to base64. 
		/// </summary>
		/// <returns>a base64 string that represents a Zip file.</returns>
		public string AddNodeZip()
		{
			// Returns "" when zipdir is missing or has no files at its top level. Otherwise it
			// returns the base64 of the file just written at savelocation.
			if(Directory.Exists(zipdir))
			{
				string[] filenames = Directory.GetFiles(zipdir);
				if(filenames.Length > 0)
				{
					ArrayList aryFiles = GenerateFileList(zipdir);
					// Example: zipdir "C:\Temp\WORD_temp" has 17 characters, so PathShift is 18.
					// "C:\Temp\WORD_temp\word\document.xml" then becomes the entry
					// "word\document.xml".
					int PathShift = zipdir.Length;
					PathShift = PathShift + 1;
					string location = savelocation;
					ZipOutputStream s = new ZipOutputStream(File.Create(location));
					// Entries are written without Zip64 extra data, so every part and the package
					// must stay under the classic 4 GiB zip limits.
					s.UseZip64 = UseZip64.Off;

					foreach(string file in aryFiles)
					{
						ZipEntry entry = new ZipEntry(file.Remove(0,PathShift));
						FileInfo fio = new FileInfo(entry.Name);
						// Only the extension is used; the check keeps the temp zip out of the
						// package.
						if(fio.Extension.ToLower() != ".zip")
						{
							s.PutNextEntry(entry);
							// Names ending in "/" are empty folders from GenerateFileList; they
							// get an entry with no data.
							if(!file.EndsWith(@"/"))
							{
								FileStream fs = File.OpenRead(file);
								byte[] buffer = new byte[fs.Length];
								fs.Read(buffer,0,buffer.Length);
								s.Write(buffer, 0, buffer.Length);
								fs.Close();
							}
						}
					}
					s.Finish();
					s.Close();


					FileStream fs2=new FileStream(location,FileMode.Open);
					// The capacity equals the file length, so GetBuffer is exactly that long and
					// the whole archive is encoded.
					MemoryStream ms= new MemoryStream((int)(fs2.Length));
					fs2.Read(ms.GetBuffer(), 0, (int)(fs2.Length));
					Byte[] imgByte = ms.GetBuffer();
					string zipBytes=Convert.ToBase64String(imgByte);
					fs2.Flush();
					fs2.Close();
					ms.Close();

					// Removes the temp zip; the rest of zipdir stays.
					File.Delete(outputtempzip + ".zip");

					return zipBytes;
				}
				else
				{
					return "";
				}
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Recursive method for zip list generation
		/// </summary>
		/// <param name="Dir">the directory to build the list from</param>
		/// <returns>a arraylist that contains a list of files</returns>
		private ArrayList GenerateFileList(string Dir) 
		{
			// A folder's own files come before those of its subfolders. An empty folder is listed
			// as its path plus "/".
			ArrayList fils = new ArrayList();
			bool Empty = true;
			foreach(string file in Directory.GetFiles(Dir)) // add each file in directory
			{
				fils.Add(file);
				Empty = false;
			} 
			if(Empty) 
			{
				if(Directory.GetDirectories(Dir).Length == 0) // if directory is completely empty, add it
					fils.Add(Dir + "/");
			} 
			foreach(string dirs in Directory.GetDirectories(Dir)) // recursive
				foreach(object obj in GenerateFileList(dirs)) 
					fils.Add(obj);
			return fils;
		}

		/// <summary>
		/// Modifies the Page and Word Count for the app.xml file
		/// Path is WORD_temp\\docProps\app.xml in temporary directory
		/// </summary>
		/// <param name="images">an array of image files to be converted to a Word file</param>
		private void file2_docProps_app(string[] images) 
		{
			//Load content file
			XmlDocument docContent = new XmlDocument();	
			docContent.Load( zipdir + "\\docProps\\app.xml" );	

			//Sets prefix declaration and namespace to XmlDocument	
			XmlNamespaceManager nsManager = new XmlNamespaceManager(docContent.NameTable);	
			nsManager.AddNamespace("", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
			nsManager.AddNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");

			//Get the DocumentElement property for accessing XML children		
			XmlNode root = docContent.DocumentElement;

			if (root != null)  // Modifies Content
			{
				// These elements must exist in the template's app.xml; a missing one throws a
				// NullReferenceException.
				root["TotalTime"].InnerText = "3";
				double x;             
				// half pages are rounded up
				x = images.Length / 2.0;    
				// AwayFromZero is needed because the default banker's rounding would turn 0.5 into
				// 0 and 2.5 into 2. Examples: 1 image gives 0.5, rounded to 1; 3 give 1.5, rounded
				// to 2; 4 give 2; none gives 0.
				x = Math.Round(x, 0, MidpointRounding.AwayFromZero); 
				// x holds a whole number here, so ToString gives plain digits such as "2".
				root["Pages"].InnerText = x.ToString();
				root["Words"].InnerText = "1";
				root["Characters"].InnerText = (images.Length + 3).ToString();
				root["CharactersWithSpaces"].InnerText = (images.Length + 3).ToString();
			}

			//Save to the XML document
			docContent.Save( zipdir + "\\docProps\\app.xml");
			docContent = null;
		}

		/// <summary>
		/// Modifies the Content of the document.xml
		/// Path is WORD_temp\\word\document.xml in temporary directory
		/// </summary>
		/// <param name="images">an array of image files to be converted to a Word file</param>
		private void file4_word_document(string[] images)
		{
			//Load content file
			XmlDocument docContent = new XmlDocument();	
			docContent.Load( zipdir + "\\word\\document.xml" );	

			//Sets prefix declaration and namespace to XmlDocument	
			XmlNamespaceManager nsManager = new XmlNamespaceManager(docContent.NameTable);		
			nsManager.AddNamespace("ve", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			nsManager.AddNamespace("o", "urn:schemas-microsoft-com:office:office");
			nsManager.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			nsManager.AddNamespace("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
			nsManager.AddNamespace("v", "urn:schemas-microsoft-com:vml");
			nsManager.AddNamespace("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			nsManager.AddNamespace("w10", "urn:schemas-microsoft-com:office:word");
			nsManager.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			nsManager.AddNamespace("wne", "http://schemas.microsoft.com/office/word/2006/wordml");

			//Get the DocumentElement property for accessing XML children		
			XmlNode root = docContent.DocumentElement;
			// w:body must exist in document.xml. Each picture paragraph, and then sectPr, is
			// appended to its end.
			XmlNode body = root.SelectSingleNode(@"descendant::w:body", nsManager); 

			int y = 1;
			foreach(string x in images)
			{
				//<w:p>
				XmlElement element1 = docContent.CreateElement( "w", "p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main" );
				element1.SetAttribute( "rsidR", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "00104577" );
				element1.SetAttribute( "rsidRDefault", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "00104577" );
				element1.SetAttribute( "rsidP", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "00104577" );

				//<w:r> 
				XmlElement element2 = docContent.CreateElement( "w", "r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main" ); 

				//<w:rPr> 
				XmlElement element3 = docContent.CreateElement( "w", "rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"); 

				//<w:noProof/> 
				XmlElement element4 = docContent.CreateElement( "w", "noProof", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"); 
				element3.AppendChild( element4 ); 
				element2.AppendChild( element3 );


				//<w:drawing>
				XmlElement element6 = docContent.CreateElement( "w", "drawing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main" );

				//<wp:inline distT="0" distB="0" distL="0" distR="0">
				XmlElement element7 = docContent.CreateElement( "wp", "inline", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing" );
				// DrawingML attributes such as these carry no namespace. The WordprocessingML
				// attributes on w: elements use the three-argument SetAttribute to get the w:
				// prefix.
				element7.SetAttribute( "distT","0");
				element7.SetAttribute( "distB","0");
				element7.SetAttribute( "distL","0");
				element7.SetAttribute( "distR","0");

				//<wp:extent cx="5731510" cy="4298950">
				XmlElement element8 = docContent.CreateElement( "wp", "extent", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing" );
				// The extent is the same for every image whatever its own size, and a:stretch
				// fills it. 5731510 EMU is 9026 twips at 635 EMU per twip, the width between the
				// margins set in sectPr below (11906 - 2 x 1440). The height, 4298950 EMU, is 6770
				// twips. Two such pictures (13540 twips) fit in the 13958 twips between top and
				// bottom margins, which matches the half-page count in file2_docProps_app.
				element8.SetAttribute( "cx", "5731510");
				element8.SetAttribute( "cy", "4298950");
				element7.AppendChild( element8 );

				//<wp:effectExtent l="19050" t="0" r="2540" b="0">
				XmlElement element9 = docContent.CreateElement( "wp", "effectExtent", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing" );
				element9.SetAttribute( "l", "19050");
				element9.SetAttribute( "t", "0");
				element9.SetAttribute( "r", "2540");
				element9.SetAttribute( "b", "0");
				element7.AppendChild( element9 );

				//<wp:docPr id="1" name="Picture 1" descr="image1.jpeg">
				XmlElement element10 = docContent.CreateElement( "wp", "docPr", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing" );
				// docPr ids count 1, 2, 3, so each drawing in the document has its own id.
				element10.SetAttribute( "id", y.ToString());
				element10.SetAttribute( "name", "WizTeach Page " + y.ToString());
				element10.SetAttribute( "descr", "image" + y + ".jpeg");
				element7.AppendChild( element10 );

				//<wp:cNvGraphicFramePr>
				XmlElement element11 = docContent.CreateElement( "wp", "cNvGraphicFramePr", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing" );

				//<a:graphicFrameLocks xmlns:a="http://schemas.openxmlformats.org/drawingml/2006/main" noChangeAspect="1">
				XmlElement element12 = docContent.CreateElement( "a", "graphicFrameLocks", "http://schemas.openxmlformats.org/drawingml/2006/main");
				element12.SetAttribute( "noChangeAspect","1");
				element11.AppendChild( element12 );
				element7.AppendChild( element11 );


				//<a:graphic xmlns:a="http://schemas.openxmlformats.org/drawingml/2006/main">
				XmlElement element13 = docContent.CreateElement( "a", "graphic", "http://schemas.openxmlformats.org/drawingml/2006/main" );
				XmlElement element14 = docContent.CreateElement( "a", "graphicData", "http://schemas.openxmlformats.org/drawingml/2006/main");
				element14.SetAttribute( "uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");

				//<pic:pic xmlns:pic="http://schemas.openxmlformats.org/drawingml/2006/picture">
				XmlElement element15 = docContent.CreateElement( "pic", "pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");

				//<pic:nvPicPr>
				XmlElement element16 = docContent.CreateElement( "pic", "nvPicPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");

				//<pic:cNvPr id="0" name="image1.jpeg">
				XmlElement element17 = docContent.CreateElement( "pic", "cNvPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");
				element17.SetAttribute( "id","0");
				element17.SetAttribute( "name", "image" + y + ".jpeg");
				element16.AppendChild( element17 );

				//<pic:cNvPicPr>
				XmlElement element18 = docContent.CreateElement( "pic", "cNvPicPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");
				element16.AppendChild( element18 );
				element15.AppendChild( element16 );

				//<pic:blipFill>
				XmlElement element19 = docContent.CreateElement( "pic", "blipFill", "http://schemas.openxmlformats.org/drawingml/2006/picture");

				//<a:blip r:embed="rId4" cstate="print">
				XmlElement element20 = docContent.CreateElement( "a", "blip", "http://schemas.openxmlformats.org/drawingml/2006/main");
				// r:embed for picture y is rId(3+y). It must match the image relationship that
				// file5_word_rels_document writes for media/imagey.jpeg.
				element20.SetAttribute( "embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + (3+y).ToString());
				element20.SetAttribute( "cstate","print");
				element19.AppendChild( element20 );

				//<a:stretch>
				XmlElement element21 = docContent.CreateElement( "a", "stretch", "http://schemas.openxmlformats.org/drawingml/2006/main");

				//<a:fillRect/>
				XmlElement element22 = docContent.CreateElement( "a", "fillRect", "http://schemas.openxmlformats.org/drawingml/2006/main");
				element21.AppendChild( element22 );
				element19.AppendChild( element21 );
				element15.AppendChild( element19 );

				//<pic:spPr>
				XmlElement element23 = docContent.CreateElement( "pic", "spPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");

				//<a:xfrm>
				XmlElement element24 = docContent.CreateElement( "a", "xfrm", "http://schemas.openxmlformats.org/drawingml/2006/main");

				//<a:off x="0" y="0">
				XmlElement element25 = docContent.CreateElement( "a", "off", "http://schemas.openxmlformats.org/drawingml/2006/main");
				element25.SetAttribute( "x","0");
				element25.SetAttribute( "y","0");
				element24.AppendChild( element25 );

				//<a:ext cx="5731510" cy="4298950">
				XmlElement element26 = docContent.CreateElement( "a", "ext", "http://schemas.openxmlformats.org/drawingml/2006/main");
				// Same size as wp:extent above; the two must change together.
				element26.SetAttribute( "cx", "5731510");
				element26.SetAttribute( "cy", "4298950");
				element24.AppendChild( element26 );
				element23.AppendChild( element24 );

				//<a:prstGeom prst="rect">
				XmlElement element27 = docContent.CreateElement( "a", "prstGeom", "http://schemas.openxmlformats.org/drawingml/2006/main");
				element27.SetAttribute( "prst","rect");

				//<a:avLst/>
				XmlElement element28 = docContent.CreateElement( "a", "avLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
				element27.AppendChild( element28 );
				element23.AppendChild( element27 );
				element15.AppendChild( element23 );
				element14.AppendChild( element15 );
				element13.AppendChild( element14 );
				element7.AppendChild( element13 );
				element6.AppendChild( element7 );
				element2.AppendChild( element6 );
				element1.AppendChild( element2 );
				body.AppendChild( element1 );
				y++;
			}

			// <w:sectPr>
			XmlElement element29 = docContent.CreateElement( "w", "sectPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			element29.SetAttribute( "rsidR", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","00104577");
			element29.SetAttribute( "rsidSect", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","00104577");

			// <w:pgSz w:w="11906" w:h="16838"/>
			XmlElement element30 = docContent.CreateElement( "w", "pgSz", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// 11906 x 16838 twips is an A4 page (210 x 297 mm); the 1440-twip margins below are
			// one inch each.
			element30.SetAttribute( "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","11906");
			element30.SetAttribute( "h", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","16838");
			element29.AppendChild( element30 );

			//<w:pgMar w:top="1440" w:right="1440" w:bottom="1440" w:left="1440" w:header="708" w:footer="708" w:gutter="0"/>
			XmlElement element31 = docContent.CreateElement( "w", "pgMar", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			element31.SetAttribute( "top", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","1440");
			element31.SetAttribute( "right", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","1440");
			element31.SetAttribute( "bottom", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","1440");
			element31.SetAttribute( "left", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","1440");
			element31.SetAttribute( "header", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","708");
			element31.SetAttribute( "footer", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","708");
			element31.SetAttribute( "gutter", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","0");
			element29.AppendChild( element31 );

			// <w:cols w:space="708"/>
			XmlElement element32 = docContent.CreateElement( "w", "cols", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			element32.SetAttribute( "space", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","708");
			element29.AppendChild( element32 );

			// <w:docGrid w:linePitch="360"/>
			XmlElement element33 = docContent.CreateElement( "w", "docGrid", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			element33.SetAttribute( "linePitch", "http://schemas.openxmlformats.org/wordprocessingml/2006/main","360");
			element29.AppendChild( element33 );
			body.AppendChild( element29 );

			docContent.Save( zipdir + "\\word\\document.xml");	
		}

		/// <summary>
		/// Modifies the Content of the document.xml.rels
		/// Path is WORD_temp\\word\_rels\document.xml.rels in temporary directory
		/// </summary>
		/// <param name="images">an array of image files to be converted to a Word file</param>
		private void file5_word_rels_document(string[] images) 
		{
			//Load content file
			XmlDocument docContent = new XmlDocument();	
			// Appends rId1 to rId3 for styles, settings and webSettings, then one image
			// relationship per picture starting at rId4, then fontTable and theme after those.
			// Example with 2 images: images rId4 and rId5, fontTable rId6, theme rId7. The
			// template's document.xml.rels must not already use any of these Ids.
			docContent.Load( zipdir + "\\word\\_rels\\document.xml.rels" );	

			//Sets prefix declaration and namespace to XmlDocument	
			XmlNamespaceManager nsManager = new XmlNamespaceManager(docContent.NameTable);	
			nsManager.AddNamespace("", "http://schemas.openxmlformats.org/package/2006/relationships");

			//Get the DocumentElement property for accessing XML children
			XmlNode root = docContent.DocumentElement;

			// <Relationship Id="rId1" 
			//		Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/
			//		styles" Target="styles.xml"/>
			XmlElement element1 = docContent.CreateElement(null, "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			element1.SetAttribute( "Id", "rId1");
			element1.SetAttribute( "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles");
			element1.SetAttribute( "Target", "styles.xml");
			root.AppendChild( element1 );	

			// <Relationship Id="rId2" 
			//		Type="http://schemas.openxmlformats.org/officeDocument/2006/
			//		relationships/settings" Target="settings.xml"/>
			XmlElement element2 = docContent.CreateElement(null, "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			element2.SetAttribute( "Id", "rId2");
			element2.SetAttribute( "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings");
			element2.SetAttribute( "Target", "settings.xml");
			root.AppendChild( element2 );	

			// <Relationship Id="rId3" 
			//		Type="http://schemas.openxmlformats.org/officeDocument/
			//		2006/relationships/webSettings" Target="webSettings.xml"/>
			XmlElement element3 = docContent.CreateElement(null, "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			element3.SetAttribute( "Id", "rId3");
			element3.SetAttribute( "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/webSettings");
			element3.SetAttribute( "Target","webSettings.xml");
			root.AppendChild( element3 );	


			int i = 1;
			foreach(string j in images)
			{
				// <Relationship Id="rId4" 
				//		Type="http://schemas.openxmlformats.org/officeDocument/2006/
				//		relationships/image" Target="media/image1.jpeg"/> 
				XmlElement element4 = docContent.CreateElement(null, "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
				element4.SetAttribute( "Id", "rId" + (i+3));
				element4.SetAttribute( "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image");
				// The target name must match the file add1_word_media copies for image i.
				element4.SetAttribute( "Target", "media/image"+ i + ".jpeg");
				root.AppendChild( element4 );	
				i++;
			}

			// <Relationship Id="rId5" 
			//		Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/
			//		fontTable" Target="tableStyles.xml"/> 
			XmlElement element5 = docContent.CreateElement(null, "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			element5.SetAttribute( "Id", "rId" + Convert.ToString(images.Length +4));
			element5.SetAttribute( "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/fontTable");
			element5.SetAttribute( "Target", "tableStyles.xml");
			root.AppendChild( element5 );	

			// <Relationship Id="rId6" 
			//		Type="http://schemas.openxmlformats.org/officeDocument/
			//		2006/relationships/theme" Target="theme/theme1.xml"/>
			XmlElement element6 = docContent.CreateElement(null, "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			element6.SetAttribute( "Id", "rId" + Convert.ToString(images.Length + 5));
			element6.SetAttribute( "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme");
			element6.SetAttribute( "Target", "theme/theme1.xml");
			root.AppendChild( element6 );	

			//Save to the XML document
			docContent.Save( zipdir + "\\word\\_rels\\document.xml.rels");
			docContent=null;
		}

		/// <summary>
		/// Copies the image files as numbered jpeg files to the 
		/// Path WORD_temp\\word\media in temporary directory
		/// </summary>
		/// <param name="images">an array of image files to be converted to a Word file</param>
		private void add1_word_media(string[] images)
		{
			// Numbering starts at 1, as in file4_word_document and file5_word_rels_document. Each
			// file is stored as .jpeg whatever its format. word\media must exist after extraction,
			// since File.Copy creates no folders.
			int i=1;
			foreach(string x in images)
			{
				File.Copy(x, zipdir + "\\word\\media\\image" + i + ".jpeg" );
				i++;
			}
		}		
	}
}
