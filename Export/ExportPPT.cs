/*
 * Builds a .pptx package from a list of image files, one slide per image. The constructor copies a
 * template zip embedded in the assembly to a temp folder and extracts it. It then edits the
 * package XML to register N slides, copies the images into the media folder, and writes a slide
 * and its relationships file per image. Finally it zips the folder to the chosen location. The
 * methods share the zipdir, outputtempzip and savelocation fields and must run in the
 * constructor's order: extraction before the edits, packing last.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using Lorvator.WizTeach.Logging;

namespace Lorvator.WizTeach.Export
{
	public class ExportPPT
	{
		/// <summary>
		/// Working folder; it is deleted and recreated on each export, so it only holds the current
		/// package.
		/// </summary>
		String zipdir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PPT_temp");
		/// <summary>
		/// Template copy path without extension; ".zip" is appended where it is used, giving
		/// PPT_temp\file.zip.
		/// </summary>
		String outputtempzip = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PPT_temp\\file");
		/// <summary>
		/// Target .pptx path; it stays empty if the save dialog is cancelled, and the check below
		/// then skips the whole export.
		/// </summary>
		String savelocation = "";
		public ExportPPT(String[] images)
		{
			#region variables
			frmProgressBar pb=new frmProgressBar(9);
			#endregion
			try
			{
				// Element 0 is the destination: the literal "null" prompts with a dialog, and
				// anything else is used as the path.
				if (images[0] == "null")
				{
					SaveFileDialog save1 = new SaveFileDialog();
					save1.Filter = "Export to: PowerPoint Presentation (*.pptx)|*.pptx";
					save1.Title = "Save WizTeach Lesson File";
					if (save1.ShowDialog() == DialogResult.OK)
					{
						savelocation = save1.FileName;
					}
				}
				else
				{
					savelocation = images[0];
				}
				if(savelocation!="null" && savelocation!="")
				{
				// Drops the destination so that images[i] becomes slide i + 1 in every later step.
				images = (String[])RemoveAt(images, 0);

				//create temp folder
				if (System.IO.Directory.Exists(zipdir))
				{
					// Clears any earlier export so stale slides or media are not packed into the
					// new file.
					System.IO.Directory.Delete(zipdir, true);
				}
				Assembly _assembly = Assembly.GetExecutingAssembly();
				// GetManifestResourceStream returns null when the name does not match; the Read
				// below then throws, and the catch block logs it.
				System.IO.Stream _zipStream = _assembly.GetManifestResourceStream(@"Lorvator.WizTeach.Export.ExportPPT.zip");
				if (System.IO.Directory.Exists(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PPT_temp")))
				{
					System.IO.Directory.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PPT_temp"), true);
				}
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PPT_temp"));
				// The template is written to disk first because ExtractZip opens this file to
				// unpack it.
				using (Stream outStream1 = new System.IO.FileStream(outputtempzip + ".zip", System.IO.FileMode.Create))
				{
					byte[] buf = new byte[32768];
					int len;
					while ((len = _zipStream.Read(buf, 0, buf.Length)) > 0)
					{
					  outStream1.Write(buf, 0, len);
					}
				}

				pb.Show();

				ExtractZip(_zipStream);
				_zipStream.Dispose();
				// Each edit step below reads and rewrites parts of the extracted folder. The slide
				// ids written by file4 and the relationship ids written by file5 must agree.
				// Packing runs last because it picks up every file these steps wrote.
				pb.Value(1);
				//edit files in zip
				file1_content_types(images);
				pb.Value(2);
				file2_docProps_app(images);
				pb.Value(3);
				file4_ppt_presentation(images);
				pb.Value(4);
				file5_ppt_rels_presentation(images);
				pb.Value(5);
				add1_ppt_media(images);
				pb.Value(6);
				add2_ppt_slides(images);
				pb.Value(7);
				add3_ppt_slides_rels(images);
				pb.Value(8);

				//add new files to zip
				AddNodeZip();
				pb.Value(9);
				pb.Hide();
				pb.Dispose();
				}//NULL CHECK
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing template part or an unreadable image, ends the
				// export here; the output file may then be absent or incomplete.
				String e = "Error 14719: " + ex.ToString();
				String s = "Error 14719: " + ex.Message;
				Trace.WriteLine(s, e, true);
				pb.Hide();
				pb.Dispose();
			}
		}

		//Functions that don't edit zip structure
		public static Array RemoveAt(Array source, int index)
		{
			if (source == null) throw new ArgumentNullException("source");
			if (0 > index || index >= source.Length) throw new ArgumentOutOfRangeException("index", index, "index is outside the bounds of source array");
			// Builds an array of the same element type, one shorter, and copies the parts before
			// and after index. For example, ["out.pptx", "a.jpg", "b.jpg"] at 0 gives ["a.jpg",
			// "b.jpg"]. An empty array throws because index 0 is out of range.
			Array dest = Array.CreateInstance(source.GetType().GetElementType(), source.Length - 1);
			Array.Copy(source, 0, dest, 0, index);
			Array.Copy(source, index + 1, dest, index, source.Length - index - 1);
			return dest;
		}

		/// <summary>
		/// Unpacks PPT_temp\file.zip into the PPT_temp folder, recreating each entry's subfolders.
		/// </summary>
		public void ExtractZip(System.IO.Stream _zipStream)//Always unzips to temp
		{
			String dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PPT_temp");
			using (ZipInputStream s = new ZipInputStream(System.IO.File.OpenRead(outputtempzip + ".zip")))
			{
				ZipEntry theEntry;

				while ((theEntry = s.GetNextEntry()) != null)
				{
					String directoryName = System.IO.Path.GetDirectoryName(theEntry.Name);
					String fileName = System.IO.Path.GetFileName(theEntry.Name);
					// create directory
					if (directoryName.Length > 0)
					{
						if (!System.IO.Directory.Exists(System.IO.Path.Combine(dir, directoryName)))
						{
							System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, directoryName));
						}
					}
					// Directory entries have an empty file name and only lead to folder creation
					// above.
					if (fileName != String.Empty)
					{

						// A failure on one entry is logged and the loop moves on, so the package
						// can end up without that part.
						try
						{
							if (!System.IO.Directory.Exists(dir))
							{
								System.IO.Directory.CreateDirectory(dir);
							}
							using (System.IO.FileStream streamWriter = System.IO.File.Create(System.IO.Path.Combine(dir, theEntry.Name)))
							{
								int size = 2048;
								byte[] data = new byte[2048];

								while (true)
								{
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
							String err = "Error 17685: " + ex.ToString();
							Trace.WriteLine(err);
						}
					}
				}
				s.Dispose();
			}
		}

		/// <summary>
		/// Zips the whole working folder into savelocation, overwriting any existing file, with
		/// Zip64 off. It returns the saved package as Base64, or "" when there is nothing to pack.
		/// </summary>
		public String AddNodeZip()
		{
			if (System.IO.Directory.Exists(zipdir))
			{
				// Only files directly in the folder are checked; a folder holding only subfolders
				// is not packed.
				String[] files = System.IO.Directory.GetFiles(zipdir);

				if (files.Length > 0)
				{
					ArrayList fileList = GenerateFileList(zipdir);
					// Entry names are made relative by cutting the folder path plus one separator,
					// so ...\PPT_temp\ppt\presentation.xml becomes ppt\presentation.xml.
					int TrimLength = zipdir.Length;

					// find number of chars to remove     // from orginal file path
					TrimLength += 1; //remove '\'   
					FileStream InputStream;
					byte[] buffer;
					String zipPath = savelocation;
					ZipOutputStream ZipOutStream = new ZipOutputStream(System.IO.File.Create(zipPath));
					ZipOutStream.UseZip64 = UseZip64.Off;
					foreach (String obj in fileList)
					{
						string filePath = obj;
						string entryName = filePath.Remove(0, TrimLength);
						ZipEntry ZipEntry = new ZipEntry(entryName);
						// The .zip extension test keeps the template copy file.zip out of the
						// presentation.
						System.IO.FileInfo fi = new System.IO.FileInfo(ZipEntry.Name);

						//Add file to the zip.
						if (fi.Extension.ToLower() != ".zip")
						{
							ZipOutStream.PutNextEntry(ZipEntry);
							// Empty-folder markers from GenerateFileList end in "/" and get an
							// entry with no data.
							if (!obj.EndsWith(@"/"))
							{
								InputStream = System.IO.File.OpenRead(filePath);
								buffer = new byte[InputStream.Length];
								InputStream.Read(buffer, 0, buffer.Length);
								ZipOutStream.Write(buffer, 0, buffer.Length);
								InputStream.Close();
							}
						}
					}
					ZipOutStream.Finish();
					ZipOutStream.Close();
					// Reads the finished package back into memory to build the Base64 string.
					FileStream fs = new FileStream(zipPath, FileMode.Open);
					MemoryStream msReader = new MemoryStream((int)fs.Length);

					fs.Read(msReader.GetBuffer(), 0, (int)fs.Length);
					byte[] inputFileData = msReader.GetBuffer();
					String returnstring = Convert.ToBase64String(inputFileData);
					fs.Flush();
					fs.Close();
					msReader.Close();
					// The template copy is removed only on this path; the working folder itself is
					// left in place.
					System.IO.File.Delete(outputtempzip + ".zip");
					return returnstring;
				}//has files
				return "";
			}
			return "";
		}

		/// <summary>
		/// Lists a folder's files, then recurses into each subfolder. A folder with no files and no
		/// subfolders is listed as its path plus "/", so it survives as a directory entry.
		/// </summary>
		private ArrayList GenerateFileList(String Dir)
		{
			ArrayList fils = new ArrayList();
			Boolean Empty = true;

			foreach (string file in System.IO.Directory.GetFiles(Dir)) // add each file in directory
			{
				fils.Add(file);
				Empty = false;
			}

			if (Empty)
			{
				if (System.IO.Directory.GetDirectories(Dir).Length == 0)
				// if directory is completely empty, add it
				{
					fils.Add(Dir + @"/");
				}
			}

			foreach (string dirs in System.IO.Directory.GetDirectories(Dir))  // recursive
			{
				foreach (object obj in GenerateFileList(dirs))
				{
					fils.Add(obj);
				}
			}
			return fils; // return file list
		}

		//Functions that edit zip structure
		private void file1_content_types(String[] images)
		{
			XmlDocument xmlfile1 = new XmlDocument();
			xmlfile1.Load(zipdir + "\\[Content_Types].xml");

			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile1.NameTable);
			nsmgr.AddNamespace("", "http://schemas.openxmlformats.org/package/2006/content-types");
			XmlNode root = xmlfile1.DocumentElement;
			if (root != null)
			{
				//Add sli1.xml
				int x = 1;
				foreach (String file in images)
				{
					// Created in the content-types namespace so it serializes unprefixed, like its
					// siblings. There is one Override per image, from slide1.xml upward.
					XmlElement sli1 = xmlfile1.CreateElement("Override", "http://schemas.openxmlformats.org/package/2006/content-types");
					sli1.SetAttribute("PartName", "/ppt/slides/slide" + x + ".xml");
					sli1.SetAttribute("ContentType", "application/vnd.openxmlformats-officedocument.presentationml.slide+xml");
					x++;
					xmlfile1.DocumentElement.AppendChild(sli1);
				}
			}
			xmlfile1.Save(zipdir + "\\[Content_Types].xml");
			xmlfile1 = null;
		}

		private void file2_docProps_app(String[] images)
		{
			XmlDocument xmlfile2 = new XmlDocument();
			xmlfile2.Load(zipdir + "\\docProps\\app.xml");
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile2.NameTable);
			nsmgr.AddNamespace("", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
			nsmgr.AddNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
			XmlNode root = xmlfile2.DocumentElement;
			if (root != null)
			{
				// Assumes the template has TotalTime, Slides, HeadingPairs and TitlesOfParts; any
				// missing element throws NullReferenceException.
				root["TotalTime"].InnerText = "1";
				root["Slides"].InnerText = images.Length.ToString();
				// Every vt:i4 under the HeadingPairs vector is set to the slide count.
				XmlNode vectors = root["HeadingPairs"].SelectSingleNode("descendant::vt:vector", nsmgr);
				XmlNodeList list = vectors.SelectNodes("descendant::vt:variant", nsmgr);
				foreach (XmlNode node in list)
				{
					XmlNode Slides_i4 = node.SelectSingleNode("descendant::vt:i4", nsmgr);
					if (Slides_i4 != null)
					{
						Slides_i4.InnerText = images.Length.ToString();
					}
				}
				XmlNode titles = root["TitlesOfParts"].SelectSingleNode("descendant::vt:vector", nsmgr);
				// Size becomes N + 1 while N lpstr entries are appended, which matches only if the
				// template vector already holds exactly one entry.
				titles.Attributes["size"].Value = (images.Length + 1).ToString();
				int x = 1;
				// Add vt:lpstr
				foreach (String file in images)
				{
					XmlElement vt = xmlfile2.CreateElement("vt:lpstr", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
					vt.InnerText = "Slide "+x;
					titles.AppendChild(vt);
					x++;
				}
			}
			xmlfile2.Save(zipdir + "\\docProps\\app.xml");
			xmlfile2 = null;
		}

		private void file3_docProps_core()
		{
			XmlDocument xmlfile3 = new XmlDocument();
			xmlfile3.Load(zipdir + "\\docProps\\core.xml");
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile3.NameTable);
			nsmgr.AddNamespace("cp", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
			nsmgr.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
			nsmgr.AddNamespace("dcterms", "http://purl.org/dc/terms/");
			nsmgr.AddNamespace("dcmitype", "http://purl.org/dc/dcmitype/");
			nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			XmlNode root = xmlfile3.DocumentElement;
			XmlNode title = root.SelectSingleNode("descendant::dc:title", nsmgr);
			XmlNode lastModifiedBy = root.SelectSingleNode("descendant::dc:creator", nsmgr);
			XmlNode revision = root.SelectSingleNode("descendant::dc:lastModifiedBy", nsmgr);
			XmlNode created = root.SelectSingleNode("descendant::dc:revision", nsmgr);
			XmlNode modified = root.SelectSingleNode("descendant::dcterms:created", nsmgr);
			XmlNode val = root.SelectSingleNode("descendant::dcterms:modified", nsmgr);
		}

		private void file4_ppt_presentation(String[] images)//Add sldIds
		{
			XmlDocument xmlfile4 = new XmlDocument();
			xmlfile4.Load(zipdir + "\\ppt\\presentation.xml");
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile4.NameTable);
			nsmgr.AddNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			nsmgr.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			nsmgr.AddNamespace("p", "http://schemas.openxmlformats.org/presentationml/2006/main");
			XmlNode root = xmlfile4.DocumentElement;
			XmlNode sldIdLst = root.SelectSingleNode("descendant::p:sldIdLst", nsmgr);
			int x = 1;
			foreach (String file in images)
			{
				XmlElement sldId = xmlfile4.CreateElement("p:sldId", "http://schemas.openxmlformats.org/presentationml/2006/main");
				// Slide ids count up from 256 (256, 257, ...).
				sldId.SetAttribute("id", Convert.ToString(255 + x));
				// The relationships-namespace id points slide x at rId(x + 1), the same ids file5
				// writes into presentation.xml.rels.
				sldId.SetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + Convert.ToString(x + 1));
				sldIdLst.AppendChild(sldId);
				x++;
			}
			xmlfile4.Save(zipdir + "\\ppt\\presentation.xml");
		}

		private void file5_ppt_rels_presentation(String[] images)//Add sli1.xml.rels (relationship)
		{
			XmlDocument xmlfile5 = new XmlDocument();
			xmlfile5.Load(zipdir + "\\ppt\\_rels\\presentation.xml.rels");
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile5.NameTable);
			nsmgr.AddNamespace("", "http://schemas.openxmlformats.org/package/2006/relationships");
			XmlNode root = xmlfile5.DocumentElement;
			int i = 1;//make it have as many slides as are in images
			foreach (String file in images)
			{
				XmlElement rId = xmlfile5.CreateElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
				// Slide i gets rId(i + 1) and target slides/slide i .xml, e.g. rId2 for
				// slide1.xml.
				rId.SetAttribute("Id", "rId" + (i + 1));
				rId.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide");
				rId.SetAttribute("Target", "slides/slide" + i + ".xml");
				root.AppendChild(rId);
				i++;
			}
			// The four fixed parts take the ids right after the last slide. With 3 images,
			// presProps is rId5, viewProps rId6, theme rId7 and tableStyles rId8.
			XmlElement rIdpres = xmlfile5.CreateElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			rIdpres.SetAttribute("Id", "rId" + Convert.ToString(images.Length + 2));
			rIdpres.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/presProps");
			rIdpres.SetAttribute("Target", "presProps.xml");
			root.AppendChild(rIdpres);
			XmlElement rIdview = xmlfile5.CreateElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			rIdview.SetAttribute("Id", "rId" + Convert.ToString(images.Length + 3));
			rIdview.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/viewProps");
			rIdview.SetAttribute("Target", "viewProps.xml");
			root.AppendChild(rIdview);
			XmlElement rIdtheme = xmlfile5.CreateElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			rIdtheme.SetAttribute("Id", "rId" + Convert.ToString(images.Length + 4));
			rIdtheme.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme");
			rIdtheme.SetAttribute("Target", "theme/theme1.xml");
			root.AppendChild(rIdtheme);
			XmlElement rIdtable = xmlfile5.CreateElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
			rIdtable.SetAttribute("Id", "rId" + Convert.ToString(images.Length + 5));
			rIdtable.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableStyles");
			rIdtable.SetAttribute("Target", "tableStyles.xml");
			root.AppendChild(rIdtable);
			xmlfile5.Save(zipdir + "\\ppt\\_rels\\presentation.xml.rels");
			xmlfile5 = null;
		}

		private void add1_ppt_media(String[] images)
		{
			int x = 1;
			foreach (String file in images)
			{
				// Each image is stored under a .jpeg name whatever its source format. File.Copy
				// without overwrite would throw on an existing name, which the cleared folder
				// prevents.
				System.IO.File.Copy(file, zipdir + "\\ppt\\media\\image" + x + ".jpeg");
				x += 1;
			}
		}

		private void add2_ppt_slides(String[] images)
		{
			XmlDocument xmlfile6 = new XmlDocument();
			// One template DOM is reused: descr and geometry are overwritten on each pass before
			// it is saved as slideN.xml, so every branch must set all four position and size
			// values.
			xmlfile6.Load(zipdir + "\\ppt\\slides\\slidetemplate.xml");
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile6.NameTable);
			nsmgr.AddNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			nsmgr.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			nsmgr.AddNamespace("p", "http://schemas.openxmlformats.org/presentationml/2006/main");
			XmlNode root = xmlfile6.DocumentElement;
			XmlNode cSld = root.SelectSingleNode("descendant::p:cSld", nsmgr);
			XmlNode spTree = cSld.SelectSingleNode("descendant::p:spTree", nsmgr);
			XmlNode pic = spTree.SelectSingleNode("descendant::p:pic", nsmgr);
			XmlNode nvPicPr = pic.SelectSingleNode("descendant::p:nvPicPr", nsmgr);
			XmlNode cNvPr = nvPicPr.SelectSingleNode("descendant::p:cNvPr", nsmgr);
			XmlNode spPr = pic.SelectSingleNode("descendant::p:spPr", nsmgr);
			XmlNode xfrm = spPr.SelectSingleNode("descendant::a:xfrm", nsmgr);
			XmlNode off = xfrm.SelectSingleNode("descendant::a:off", nsmgr);
			XmlNode ext = xfrm.SelectSingleNode("descendant::a:ext", nsmgr);
			int x = 1;
			foreach (String file in images)//change images names to match & change image size as well if necessary
			{
				cNvPr.Attributes["descr"].Value = "Slide " + x;
				//get width and Height of image//set offsets and size so aspect ratio is preserved
				Bitmap img = new Bitmap(file);
				// The slide is 9144000 by 6858000 EMU, a 4:3 ratio. The image is scaled to touch
				// two edges and is centred on the other axis.
				double ImgRate = Convert.ToDouble(img.Width) / Convert.ToDouble(img.Height);
				double PPTRate = 4.0 / 3.0;
				// For example, 1600x900 gives 1.78 > 1.33, so m = 5715, newh = 5143500, and the
				// picture is offset down by (6858000 - 5143500) / 2 = 857250.
				if (ImgRate > PPTRate)
				{
					//Use width as base
					double m = 9144000.0 / img.Width;
					double newh = img.Height * m;
					double Ydif = (6858000 - newh) / 2;
					// InvariantCulture keeps the numbers free of locale-specific formatting in the
					// XML.
					ext.Attributes["cy"].Value = Math.Round(newh).ToString(System.Globalization.CultureInfo.InvariantCulture);
					off.Attributes["y"].Value = Math.Round(Ydif).ToString(System.Globalization.CultureInfo.InvariantCulture);
					ext.Attributes["cx"].Value = "9144000";
					off.Attributes["x"].Value = "0";
				}
				else if (ImgRate < PPTRate)
				{
					//Use Height as base
					double m = 6858000.0 / img.Height;
					double neww = img.Width * m;
					double Xdif = (9144000 - neww) / 2;
					ext.Attributes["cx"].Value = Math.Round(neww).ToString(System.Globalization.CultureInfo.InvariantCulture);
					off.Attributes["x"].Value = Math.Round(Xdif).ToString(System.Globalization.CultureInfo.InvariantCulture);
					ext.Attributes["cy"].Value = "6858000";
					off.Attributes["y"].Value = "0";
				}
				else
				{
					//Nothing must change
					ext.Attributes["cx"].Value = "9144000";
					off.Attributes["x"].Value = "0";
					ext.Attributes["cy"].Value = "6858000";
					off.Attributes["y"].Value = "0";
				}
				// Disposing releases the image file, which a Bitmap keeps locked while it is
				// alive.
				img.Dispose();
				//save slide
				xmlfile6.Save(zipdir + "\\ppt\\slides\\slide" + x + ".xml");
				x++;

			}
			xmlfile6 = null;
		}

		private void add3_ppt_slides_rels(String[] images)
		{
			for (int x = 1; x <= images.Length; x++)
			{
				// The rels template is reloaded each pass so each slide gets exactly one added
				// image relationship. rId2 can repeat because each slide has its own rels file.
				XmlDocument xmlfile7 = new XmlDocument();
				xmlfile7.Load(zipdir + "\\ppt\\slides\\_rels\\slidetemplate.xml.rels");
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlfile7.NameTable);
				nsmgr.AddNamespace("", "http://schemas.openxmlformats.org/package/2006/relationships");
				XmlNode root = xmlfile7.DocumentElement;
				XmlElement rId = xmlfile7.CreateElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
				rId.SetAttribute("Id", "rId2");
				rId.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image");
				rId.SetAttribute("Target", "../media/image" + x + ".jpeg");
				root.AppendChild(rId);
				xmlfile7.Save(zipdir + "\\ppt\\slides\\_rels\\slide" + x + ".xml.rels");

			}
		}
	}
}
