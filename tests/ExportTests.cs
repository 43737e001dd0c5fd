/*
 * Builds three blank JPEG pages of different shapes in a freshly emptied temp folder. Each export
 * command is sent to one window with the output path first and the page paths after it, and the
 * test then opens the result. PDF page count and orientation are read back with PdfSharp, the PPTX
 * and DOCX packages are opened with SharpZipLib and their parts parsed as XML, and the HTML export
 * is checked as files on disk. xUnit creates a new instance for every test, so the constructor
 * rebuilds the folder before each test and Dispose releases that test's window.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using f_in_box__lib;
using ICSharpCode.SharpZipLib.Zip;
using Lorvator.WizTeach.FlashBox;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// The folder name is fixed, so it is deleted and recreated each time to keep files from
        /// earlier runs out of counts and byte comparisons.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WizTeachExportTests");
        private readonly string[] pages;
        private readonly frmFlashBox box = new frmFlashBox(new AxCode());

        public ExportTests()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            // page0 is 600x900 (portrait), page1 is 1000x500 (wide) and page2 is 800x600 (exactly
            // 4:3). The index i numbers the file names page0 to page2.
            pages = new[] { new Size(600, 900), new Size(1000, 500), new Size(800, 600) }.Select((size, i) =>
            {
                string page = Path.Combine(folder, "page" + i + ".jpg");
                using (Bitmap image = new Bitmap(size.Width, size.Height))
                {
                    image.Save(page, ImageFormat.Jpeg);
                }
                return page;
            }).ToArray();
        }

        public void Dispose()
        {
            box.Dispose();
        }

        private string Export(string pCommand, string pFile, params string[] pPages)
        {
            string saved = Path.Combine(folder, pFile);
            // The saved path goes first among the string arguments and the page paths follow in
            // order.
            CommandTests.Call(box, pCommand, new[] { saved }.Concat(pPages).ToArray());
            return saved;
        }

        private static string Entry(ZipFile pZip, string pName)
        {
            using (StreamReader reader = new StreamReader(pZip.GetInputStream(pZip.GetEntry(pName))))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>The picture's offset and size on its slide</summary>
        private static string Frame(string pSlide)
        {
            XmlDocument slide = new XmlDocument();
            slide.LoadXml(pSlide);
            // GetElementsByTagName matches the qualified name, so the prefix must be "a", and only
            // the first a:off and a:ext count. When a tag is absent, the indexer gives null and
            // GetAttribute throws.
            XmlElement off = (XmlElement)slide.GetElementsByTagName("a:off")[0];
            XmlElement ext = (XmlElement)slide.GetElementsByTagName("a:ext")[0];
            return off.GetAttribute("x") + " " + off.GetAttribute("y") + " " + ext.GetAttribute("cx") + " " + ext.GetAttribute("cy");
        }

        [Fact]
        public void ExportPDFDrawsALandscapePageForEachImageEvenAMissingOne()
        {
            // The third path is never created, yet a third page is still expected.
            string pdf = Export("ExportPDF", "lesson.pdf", pages[0], pages[1], Path.Combine(folder, "missing.jpg"));

            PdfSharp.Pdf.PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import);
            Assert.Equal(3, document.PageCount);
            // Every page must be wider than it is tall, even the one made from the 600x900
            // portrait image.
            Assert.All(document.Pages.Cast<PdfSharp.Pdf.PdfPage>(), page => Assert.True(page.Width.Point > page.Height.Point));
        }

        [Fact]
        public void ExportPPTAddsASlideForEachImage()
        {
            // At 700x400, this image is neither 4:3 nor a whole number of EMU per pixel across the
            // slide width.
            string wide = Path.Combine(folder, "wide.jpg");
            using (Bitmap image = new Bitmap(700, 400))
            {
                image.Save(wide, ImageFormat.Jpeg);
            }
            using (ZipFile pptx = new ZipFile(Export("ExportPPT", "lesson.pptx", pages.Concat(new[] { wide }).ToArray())))
            {
                XmlDocument presentation = new XmlDocument();
                presentation.LoadXml(Entry(pptx, "ppt/presentation.xml"));
                XmlNamespaceManager ns = new XmlNamespaceManager(presentation.NameTable);
                ns.AddNamespace("p", "http://schemas.openxmlformats.org/presentationml/2006/main");
                ns.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                // Slide ids must run 256 to 259 and relationship ids rId2 to rId5, both in page
                // order.
                Assert.Equal(new[] { "256 rId2", "257 rId3", "258 rId4", "259 rId5" }, presentation.SelectNodes("//p:sldId", ns).Cast<XmlElement>().Select(s => s.GetAttribute("id") + " " + s.GetAttribute("id", ns.LookupNamespace("r"))));
                Assert.Contains("<Slides>4</Slides>", Entry(pptx, "docProps/app.xml"));
                Assert.Contains("image/jpeg", Entry(pptx, "[Content_Types].xml"));
                for (int i = 1; i <= 4; i++)
                {
                    Assert.Contains("descr=\"Slide " + i + "\"", Entry(pptx, "ppt/slides/slide" + i + ".xml"));
                    Assert.Contains("media/image" + i + ".jpeg", Entry(pptx, "ppt/slides/_rels/slide" + i + ".xml.rels"));
                    Assert.NotNull(pptx.GetEntry("ppt/media/image" + i + ".jpeg"));
                }
                // The slide is 9144000x6858000 EMU. For 600x900, the height fits at 7620 EMU per
                // pixel, giving a width of 4572000 and x = (9144000 - 4572000) / 2 = 2286000. For
                // 1000x500, the width fits at 9144 per pixel, giving a height of 4572000 and y =
                // 1143000. 800x600 fills the slide at 11430 per pixel.
                Assert.Equal("2286000 0 4572000 6858000", Frame(Entry(pptx, "ppt/slides/slide1.xml")));
                Assert.Equal("0 1143000 9144000 4572000", Frame(Entry(pptx, "ppt/slides/slide2.xml")));
                Assert.Equal("0 0 9144000 6858000", Frame(Entry(pptx, "ppt/slides/slide3.xml")));
                // 9144000 / 700 EMU a pixel is not whole: the frame is rounded to whole EMU, once
                Assert.Equal("0 816429 9144000 5225143", Frame(Entry(pptx, "ppt/slides/slide4.xml")));
            }
        }

        [Fact]
        public void ExportWORDAddsAnInlinePictureForEachImage()
        {
            // Three pages must give relationship ids rId4 to rId6, three inline pictures and three
            // entries under word/media/.
            using (ZipFile docx = new ZipFile(Export("ExportWORD", "lesson.docx", pages)))
            {
                string document = Entry(docx, "word/document.xml");
                string relations = Entry(docx, "word/_rels/document.xml.rels");
                for (int i = 4; i <= 6; i++)
                {
                    Assert.Contains("r:embed=\"rId" + i + "\"", document);
                    Assert.Contains("Id=\"rId" + i + "\"", relations);
                }
                // Splitting on "<wp:inline" yields one piece more than the number of occurrences.
                Assert.Equal(3, document.Split(new[] { "<wp:inline" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(3, docx.Cast<ZipEntry>().Count(e => e.Name.StartsWith("word/media/")));
            }
        }

        [Fact]
        public void ExportHTMLWritesAPageLinkingEachImage()
        {
            // Exporting to lesson.html builds a folder named lesson beside it. The folder holds
            // index.html, a files folder with byte-identical copies of the pages as slide1.jpg
            // onwards, and a script file.
            Export("ExportHTML", "lesson.html", pages);
            string site = Path.Combine(folder, "lesson");

            string index = File.ReadAllText(Path.Combine(site, "index.html"));
            for (int i = 1; i <= 3; i++)
            {
                Assert.Contains("href='#slideNum_" + i + "'", index);
                Assert.Contains("src='files/slide" + i + ".jpg'", index);
                Assert.Equal(File.ReadAllBytes(pages[i - 1]), File.ReadAllBytes(Path.Combine(site, "files", "slide" + i + ".jpg")));
            }
            Assert.True(File.Exists(Path.Combine(site, "files", "mootools-smoothscroll.js")));

            // a second export to the same place replaces the page and the temporary folder does not stay
            // (a failed export's message box is closed, so that it does not block the run)
            using (RecordingTests.AnswerSaveDialog(null))
            {
                // Exports to the same place again with only pages[2]. The using block disposes the
                // timer once the call returns.
                Export("ExportHTML", "lesson.html", pages[2]);
            }
            // The page must now link only slide1, whose bytes are those of pages[2]. No slideNum_2
            // link may remain from the first export.
            index = File.ReadAllText(Path.Combine(site, "index.html"));
            Assert.Contains("src='files/slide1.jpg'", index);
            Assert.DoesNotContain("slideNum_2", index);
            Assert.Equal(File.ReadAllBytes(pages[2]), File.ReadAllBytes(Path.Combine(site, "files", "slide1.jpg")));
            Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), "HTML_temp")));
        }
    }
}
