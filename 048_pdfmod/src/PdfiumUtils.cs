/*
 * Static helpers that do the work on a loaded PdfDocument for the plugin: rendering one page to a
 * PNG or JPEG, writing all page text to a file, and copying a page range into a new PDF. The image
 * and text methods catch exceptions and return the message instead of throwing, while
 * SplitDocument lets them propagate to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Patagames.Pdf;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net;

namespace pdfmod
{
	internal class PdfiumUtils
	{
        public const string PDFIUM_LICENSE_KEY = "YOUR_PDFIUM_LICENSE_KEY";

		public static string SavePageAsPng(PdfDocument doc, int page, string outputPath)
		{
			return SavePageAsPng(doc, page, outputPath, 72);
		}

		public static string SavePageAsJpeg(PdfDocument doc, int page, string outputPath)
		{
			return SavePageAsJpeg(doc, page, outputPath, 72);
		}
		
		public static string SavePageAsPng(PdfDocument doc, int page, string outputPath, int dpi)
		{
			return SavePageToImage(doc, page, outputPath, ImageFormat.Png, dpi);
		}
		
		public static string SavePageAsJpeg(PdfDocument doc, int page, string outputPath, int dpi)
		{
			return SavePageToImage(doc, page, outputPath, ImageFormat.Jpeg, dpi);
		}

		private static string SavePageToImage(PdfDocument doc, int pageNumber, string outputPath, ImageFormat imageFormat, int dpi)
		{
			try 
			{
				PdfPage page = doc.Pages[pageNumber];
				// Example: dpi 144 gives scale 2, so a page 612.5 points wide is truncated to 612
				// and rendered 1224 pixels wide.
				double scale = (double) dpi / 72;	// 72 is the default DPI of PDF
				int width = (int) Math.Round(scale * (int) page.Width);
				int height = (int) Math.Round(scale * (int) page.Height);
				using (PdfBitmap bmp = new PdfBitmap(width, height, true))
				{
					bmp.FillRect(0, 0, width, height, Color.White); //Fill the bitmap with white
					page.Render(bmp, 0, 0, width, height, PageRotate.Normal, RenderFlags.FPDF_ANNOT);
					
					bmp.Image.Save(outputPath, imageFormat);
				}
			} 
			catch (Exception e) 
			{
				return e.Message;
			}

			// An empty string signals success, and any exception, such as from the page lookup or
			// the file save, returns its message instead.
			return "";
		}
		
		public static string SaveAsTextFile(PdfDocument doc, string outputPath)
		{
			string errorString = null;
			StreamWriter writer = null;
			try 
			{
				writer = new StreamWriter(outputPath);
				// Pages are written one after another with no separator, and on failure the text
				// written so far stays in the file, because the writer is still closed.
				foreach (PdfPage page in doc.Pages) 
				{
					int nCharCount = page.Text.CountChars;
					string strText = page.Text.GetText(0, nCharCount);
					writer.Write(strText);
				}
			} 
			catch (Exception e) 
			{
				errorString = e.Message;
			}
			finally 
			{
				if (writer != null)
					writer.Close();
			}
			
			// Null means success here, not an empty string as in SavePageToImage.
			return errorString;
		}

		public static void SplitDocument(PdfDocument doc, string outputPath, int startPage, int endPage)
		{
            // The range string is one-based, so startPage 0 and endPage 2 become "1-3", the first
            // three pages.
            startPage++;
            endPage++;
			using (PdfDocument splitDoc = PdfDocument.CreateNew())
			{
				splitDoc.Pages.ImportPages(doc, startPage + "-" + endPage, 0);
				splitDoc.Save(outputPath, SaveFlags.NoIncremental, 0);
			}
		}
	}
}
