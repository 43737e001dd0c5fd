/*
 * Renders a list of image files into a PDF and saves it. Element 0 of the array is not an image:
 * it is either the literal string "null", which opens a save dialog, or the output path. Images
 * are read from index 1 on. With landscape false, as set here, each picture is drawn into an XForm
 * on a gradient rounded box, and the form is placed on its own A4 landscape page. A progress form
 * tracks the loop and is closed in the finally block.
 */
using System;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp;
using System.Windows.Forms;

namespace Lorvator.WizTeach.Export
{
	public class ExportPDF
	{
		public ExportPDF(String[] images)
		{
			bool landscape = false;
			
			PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

			// Installs a process-wide fallback font resolver before any XFont is created, so font
			// lookup has something to fall back on.
			PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
			XFont font = new XFont("Verdana", 8, XFontStyleEx.Bold);
			int corner = 15;
			//100px = 26.459mm//20px = 5.12mm
			XRect boxSize = new XRect(0, 0, 720 + 40, 450 + 40);
			if (landscape == true)
			{
				boxSize = new XRect(0, 0, 544, 355);
			}
			// Shrinks the 760 by 490 box by 10 on each side to (10, 10, 740, 470), so the rounded
			// frame sits inside the form's edges.
			boxSize.Inflate(-10, -10);
			XRect shadow = boxSize;
			shadow.Offset(2.5, 2.5);
			XPen shadowline = new XPen(XColor.FromArgb(94, 118, 151), 2.5);
			XColor backcolor = PdfSharp.Drawing.XColors.Gainsboro;
			XColor fill1 = XColor.FromArgb(212, 224, 240);
			XColor fill2 = XColor.FromArgb(253, 254, 254);
			fill1 = XColor.FromArgb(153, 204, 0);
			fill2 = XColor.FromArgb(253, 254, 254);
			shadowline = new XPen(XColor.FromArgb(103, 136, 20), 2.5);
			
			// This page exists before the loop; the first image (x == 1) is drawn on it, and each
			// later image adds its own page.
			PdfSharp.Pdf.PdfPage page = document.AddPage();
			page.Size = PageSize.A4;
			if (landscape == false)
			{
				page.Orientation = PageOrientation.Landscape;
			}

			PdfSharp.Drawing.XGraphics gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page, XPageDirection.Downwards);
			XRect rect = new XRect(new XPoint(), gfx.PageSize);
			rect.Inflate(-10, -20);
			// The bar's maximum is images.Length + 1, which is set after the loop, just before
			// saving.
			frmProgressBar pb = new frmProgressBar(images.Length + 1);
			pb.Show();
			try
			{
				// Starts at 1 because index 0 holds the save target, not an image.
				for (int x = 1; x < images.Length; x++)
				{
					pb.Value(x);
					if (landscape == true)
					{
						XForm form = new XForm(document, XUnit.FromMillimeter(544), XUnit.FromMillimeter(355));
						XGraphics gfx3 = XGraphics.FromForm(form);
						gfx3.DrawRoundedRectangle(shadowline, new XLinearGradientBrush(boxSize, fill1, fill2, XLinearGradientMode.Vertical), boxSize, new XSize(corner, corner));
						XImage img = null;
						if (System.IO.File.Exists(images[x]))
						{
							img = XImage.FromFile(images[x]);
						}
						if (img == null)
							gfx3.DrawRectangle(new XLinearGradientBrush(boxSize, fill1, fill2, XLinearGradientMode.Vertical), 20, 20, 544 - 20 - 20, 355 - 20 - 20);
						else
							gfx3.DrawImage(img, 20, 20, 544 - 20 - 20, 355 - 20 - 20);
						if (img != null)
						{
							img.Dispose();
						}
						gfx3.Dispose();
						int y = x;
						while (y > 3)
						{
							y -= 2;
						}
						switch (y)
						{
						case 0:
							gfx.DrawImage(form, 25, 50);
							break;
						case 1:
							gfx.DrawImage(form, 25, 420);
							break;
						case 2:
							page = document.AddPage();
							page.Size = PageSize.A4;
							gfx = XGraphics.FromPdfPage(page);
							gfx.DrawImage(form, 25, 50);
							break;
						default:
							break;
						}
					}
					else
					{
						XForm form = new XForm(document, XUnit.FromMillimeter(760), XUnit.FromMillimeter(490));
						XGraphics gfx3 = XGraphics.FromForm(form);
						gfx3.DrawRoundedRectangle(shadowline, new XLinearGradientBrush(boxSize, fill1, fill2, XLinearGradientMode.Vertical), boxSize, new XSize(corner, corner));
						XImage img = null;
						// A missing file is not an error: the gradient is drawn as a placeholder
						// over the 720 by 450 picture area.
						if (System.IO.File.Exists(images[x]))
						{
							img = XImage.FromFile(images[x]);
						}
						if (img == null)
							gfx3.DrawRectangle(new XLinearGradientBrush(boxSize, fill1, fill2, XLinearGradientMode.Vertical), 20, 20, 760 - 20 - 20, 490 - 20 - 20);
						else
						{
							// The picture is first fitted to the full 450 height. For example,
							// 800x900 pixels gives ratio 2 and width 400, which fits and is
							// centred at x = (760 - 400) / 2 = 180. For 1600x900, the width would
							// be 800 > 720, so the else branch fits the width instead.
							double height = 490 - 40;
							double ratio = img.PixelHeight / height;
							double width = img.PixelWidth / ratio;
							if (width <= 720) //use max height and less than max width, scale width
							{
								gfx3.DrawImage(img, (760 - width) / 2, 20, width, height);
							}
							else//use max width and less than max height, scale height
							{
								// Here height holds the fitted width of 720, and width1 is the
								// resulting height. For 1600x900 that is 405, drawn at y = 20 +
								// (450 - 405) / 2 = 42.5.
								height = 720;
								ratio = img.PixelWidth / height;
								double width1 = img.PixelHeight / ratio;
								gfx3.DrawImage(img, 20, 20 + (450 - width1) / 2, height, width1);
							}
						}
						if (img != null)
						{
							img.Dispose();
						}
						gfx3.Dispose();
						// From the second image on, a fresh A4 landscape page gets this form at
						// the same position.
						if (x > 1)
						{
							page = document.AddPage();
							page.Size = PageSize.A4;
							page.Orientation = PageOrientation.Landscape;
							gfx = XGraphics.FromPdfPage(page);
							gfx.DrawImage(form, 45, 50);
						}
						else
						{
							gfx.DrawImage(form, 45, 50);
						}
					}
				}
				pb.Value(images.Length + 1);
				// The literal string "null" asks for a save dialog; cancelling it leaves the
				// document unsaved with no message.
				if (images[0] == "null")
				{
					SaveFileDialog save1 = new SaveFileDialog();
					save1.Filter = "Export to: Portable Document Format (*.pdf)|*.pdf";
					save1.Title = "Save WizTeach Lesson File";
					if (save1.ShowDialog() == DialogResult.OK)
					{
						document.Save(save1.FileName);
					}
				}
				else
				{
					document.Save(images[0]);
				}
			}
			finally
			{
				// Runs on success and on any exception, so the progress form never stays open;
				// exceptions still reach the caller.
				pb.Hide();
				pb.Dispose();
			}
		}
	}
}
