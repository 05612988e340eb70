using System;
using DraneZo;
using ZenbeMex;
using ZenbeMex.Saving;

namespace convTools
{
    class Program
    {
        private const int CMD_CONVERTPDFTOWORD = 1000;
        private const int CMD_CONVERTPDFTOHTML = 2000;
        private const int CMD_CONVERTPDFTOHTMLS = 2001;
        private const int CMD_CONVERTPDFTOEPUB = 3000;
        private const int CMD_CONVERTHTMLTOPDF = 4000;
        private const int CMD_DRAWPDFIMAGEWATERMARKS = 5000;

		//Converts a PDF to a (Word)document.
        private static void ConvertPDFToWord(
            string PDFFile,		//Path to the input PDF file
            string PDFPassword,	//Password for input PDF file
            string WordFile,	//Path to the output Document file
            int wordFormat      //Format for the output Document file
            )
        {
            DraneZo.Document pdfDocument = new DraneZo.Document(PDFFile, PDFPassword);
            if (pdfDocument != null)
            {
                DraneZo.DocSaveOptions saveOptions = new DraneZo.DocSaveOptions();

                //Recognition Mode flag:  RecognizeBullets flag
                saveOptions.Mode = DraneZo.DocSaveOptions.RecognitionMode.Textbox;
                // Textbox mode keeps the layout by placing text in text boxes, and bullet
                // recognition turns list glyphs into real Word bullets.
                saveOptions.RecognizeBullets = true;

                //To decides whether or not to enable the recognition feature, by setting the appropriate value for RelativeHorizontalProximity property. The greater value means 
                //that the resulting MS Word document will have more words on a single line.
                saveOptions.RelativeHorizontalProximity = 2.5f;

                // A format other than 1 or 2 leaves Format at the DocSaveOptions default.
                switch (wordFormat)
                {
                    case 1: // Doc file Format (Word 97-2003)
                        saveOptions.Format = DraneZo.DocSaveOptions.DocFormat.Doc;
                        break;
                    case 2: // Docx file Format
                        saveOptions.Format = DraneZo.DocSaveOptions.DocFormat.DocX;
                        break;
                }

                pdfDocument.Save(WordFile, saveOptions);
            }
        }

		//Converts a PDF to HTML Document.
        private static void ConvertPDFToHtml(
            string PDFFile,		//Path to the input PDF file
            string PDFPassword,		//Password for input PDF file
            string HTMLFile		//Path to the output HTML file(s)
            )
        {
            DraneZo.Document pdfDocument = new DraneZo.Document(PDFFile, PDFPassword);
            if (pdfDocument != null)
            {
                //Save output as HTML document
                DraneZo.HtmlSaveOptions htmlOption = new DraneZo.HtmlSaveOptions();
                htmlOption.FixedLayout = true;
                htmlOption.DocumentType = HtmlDocumentType.Xhtml;
                pdfDocument.Save(HTMLFile, htmlOption);
            }
        }

		//Converts selected pages of a PDF to respective HTMLs.
        private static void ConvertPDFToHTMLS(
            string PDFFile,		//Path to the input PDF file
            string PDFPassword,		//Password for input PDF file
            string HTMLFolder,		//Folder for the output HTML file(s)
            int fromPage,	//the first page number of input PDF to be exported
            int toPage		//the last page number of input PDF to be exported
            )
        {
            DraneZo.Document pdfDocument = new DraneZo.Document(PDFFile, PDFPassword);
            // Only toPage is checked against the page count, so a request past the last page
            // produces no output at all.
            if (pdfDocument != null && fromPage >= 1 && toPage <= pdfDocument.Pages.Count)
            {
                //Save output as HTML document
                DraneZo.Document doc1 = new DraneZo.Document();
                DraneZo.HtmlSaveOptions htmlOption = new DraneZo.HtmlSaveOptions();
                htmlOption.FixedLayout = true;
                htmlOption.DocumentType = HtmlDocumentType.Xhtml;

                // The range is inclusive and DraneZo pages count from 1. A fromPage below 1 fails
                // the check above. If fromPage is greater than toPage,
                // the loop does not run and no file is written.
                for (int i = fromPage; i <= toPage; i++)
                {
                    Page p1 = pdfDocument.Pages[i];
                    doc1.Pages.Add(p1);
                    // Output names use the source page number, so pages 3 to 5 give "3.html",
                    // "4.html" and "5.html" in HTMLFolder.
                    string filePath = HTMLFolder + @"\" + string.Format("{0}.html", i.ToString());
                    doc1.Save(filePath, htmlOption);
                    // Emptying doc1 after each save keeps one page per output file; without it,
                    // file N would also hold every earlier page.
                    doc1.Pages.Delete();
                }
            }
        }

		//Converts an HTML document to a PDF document.
        static private void ConvertHTMLToPDF(
            string HtmlFile,			//Path to the input HTML file
            string HtmlImageFolder, 	//Folder for extra images which are used in the input HTML file
            string PDFFile,				//Path to the output PDF file
            float PageWidth,		//Page Width of the output PDF file
            float PageHeight		//Page Height of the output PDF file
            )
        {
            ZenbeMex.Document doc = new ZenbeMex.Document(HtmlFile);
            if (doc != null)
            {
                ZenbeMex.Saving.PdfSaveOptions pdfSaveOptions = new ZenbeMex.Saving.PdfSaveOptions();
                // Embedding the standard Windows fonts keeps the PDF's appearance the same on
                // machines that do not have those fonts installed.
                pdfSaveOptions.EmbedStandardWindowsFonts = true;
                doc.Save(PDFFile, pdfSaveOptions);
            }
        }

		//Converts a PDF to an eBook.
        static private void ConvertPDFToEpub(
            string PDFFile,			//Path to the input PDF file
            string PDFPassword,			//Password for input PDF file
            string EPubFile			//Path to the output EPUB file
           )
        {
            DraneZo.Document pdfDocument = new DraneZo.Document(PDFFile, PDFPassword);
            if (pdfDocument != null)
            {
                // GetTempFileName creates an empty file, and the ".doc" and ".epub" names are
                // built on top of it. That placeholder file is deleted separately at the end.
                string tempFile = System.IO.Path.GetTempFileName();
                string wordFile =  tempFile + ".doc";
                // Format 1 makes a Word 97-2003 .doc file. ZenbeMex then loads it and saves it
                // as EPUB.
                ConvertPDFToWord(PDFFile, PDFPassword, wordFile, 1);
                if (System.IO.File.Exists(wordFile))
                {
                    ZenbeMex.Document doc = new ZenbeMex.Document(wordFile);
                    // The EPUB name is built on the same placeholder file, which is removed below.
                    string temEpubFile = tempFile + ".epub";
                    doc.Save(temEpubFile, ZenbeMex.SaveFormat.Epub);
                    if (System.IO.File.Exists(temEpubFile))
                    {
                        // Copy overwrites EPubFile if it already exists.
                        System.IO.File.Copy(temEpubFile, EPubFile, true);
                        System.IO.File.Delete(temEpubFile);
                    }
                    System.IO.File.Delete(wordFile);
                }
                if (System.IO.File.Exists(tempFile))
                {
                    System.IO.File.Delete(tempFile);
                }
            }
        }


		//Draws watermarks on a PDF.
        static private void DrawPDFImageWatermarks(
            string PDFFile,			//Path to the input PDF file
            string PDFPassword,			//Password for input PDF file
            string imgFile,			//the picture used to watermark
            float XPixel,		//PixelX of screen to calculate the position
            float YPixel,		//PixelY of screen to calculate the position
            float width,		//width of watermark image
            float height,		//height of watermark image
            float Opacity,		//the percent (0 .. 1) of the watermark image opacity
            float rotation		//rotation angle of the watermark image
           )
        {
            DraneZo.Document pdfDocument = new DraneZo.Document(PDFFile, PDFPassword);
            if(pdfDocument != null)
            {
                ImageStamp watermark = new ImageStamp(imgFile);
                watermark.Background = false;
                // Dividing by 1.33333 turns 96-per-inch screen pixels into 72-per-inch PDF points.
                // For example, 400 pixels become 300 points.
                watermark.XIndent = XPixel / 1.33333;
                watermark.Width = width;
                watermark.Height = height;
                watermark.RotateAngle = rotation;
                watermark.Opacity = Opacity;

                int pageCount = pdfDocument.Pages.Count;
                // YIndent is reset on every page because page heights can differ. The same stamp
                // object is reused for each page.
                for (int i = 1; i <= pageCount; i++)
                {
                    PageInfo pageInfo = pdfDocument.Pages[i].PageInfo;
                    // YPixel is measured from the top of the screen, but YIndent is measured from
                    // the bottom of the page. The height is also subtracted, so the image's top
                    // edge sits at that point. For example, on a 792-high page with YPixel 100 and
                    // height 50, this gives 792 - 75 - 50 = 667.
                    watermark.YIndent = pageInfo.Height - YPixel / 1.33333 - height;
                    pdfDocument.Pages[i].AddStamp(watermark);
                }

                // The watermarked result overwrites the input PDF in place.
                pdfDocument.Save(PDFFile);
                pdfDocument.Dispose();
            }
        }

        static void Main(string[] args)
        {
            int argumentCount = args.Length;
            if (argumentCount == 0)
            {
                return;
            }
            int nActionType = 0;
            // Processing only happens when the first argument is an integer command code and the
            // exact argument count for that command matches. In every other case the program exits
            // silently without writing anything.
            if (Int32.TryParse(args[0].ToString(), out nActionType))
            {
                switch (nActionType)
                {
                    case CMD_CONVERTPDFTOWORD:
                        {
                            if (argumentCount == 5)
                            {
                                string pdfFile = args[1];
                                string pdfPassword = args[2];
                                string wordFile = args[3];
                                int wordFormat = 0;
                                Int32.TryParse(args[4], out wordFormat);
                                // Codes 1 and 2 write Doc or DocX directly. Code 3 converts
                                // through a temporary .doc file to produce RTF. Any other value,
                                // including text that does not parse (which becomes 0), does
                                // nothing.
                                if (wordFormat == 1 || wordFormat == 2)
                                {
                                    ConvertPDFToWord(pdfFile, pdfPassword, wordFile, wordFormat);
                                }
                                else if (wordFormat == 3)
                                {
                                    // The intermediate file is named by appending ".doc" to
                                    // wordFile, so it never shares the output file's name.
                                    string temDocFile = wordFile + ".doc";
                                    ConvertPDFToWord(pdfFile, pdfPassword, temDocFile, 1);
                                    if (System.IO.File.Exists(temDocFile))
                                    {
                                        ZenbeMex.Document doc = new ZenbeMex.Document(temDocFile);
                                        doc.Save(wordFile, ZenbeMex.SaveFormat.Rtf);
                                        System.IO.File.Delete(temDocFile);
                                    }
                                }
                            }
                        }
                        break;
                    case CMD_CONVERTPDFTOHTML:
                        {
                            if (argumentCount == 4)
                            {
                                string pdfFile = args[1];
                                string pdfPassword = args[2];
                                // Despite the variable's name, this value is used as the output
                                // HTML file path.
                                string htmlFolder = args[3];
                                ConvertPDFToHtml(pdfFile, pdfPassword, htmlFolder);
                            }
                        }
                        break;
                    case CMD_CONVERTPDFTOHTMLS:
                        {
                            if (argumentCount == 6)
                            {
                                string pdfFile = args[1];
                                string pdfPassword = args[2];
                                string htmlFolder = args[3];
                                int fromPage = 0;
                                int toPage = 0;
                                Int32.TryParse(args[4], out fromPage);
                                Int32.TryParse(args[5], out toPage);
                                ConvertPDFToHTMLS(pdfFile, pdfPassword, htmlFolder, fromPage, toPage);
                            }
                        }
                        break;
                    case CMD_CONVERTPDFTOEPUB:
                        {
                            if (argumentCount == 4)
                            {
                                string pdfFile = args[1];
                                string pdfPassword = args[2];
                                string eBookFile = args[3];
                                ConvertPDFToEpub(pdfFile, pdfPassword, eBookFile);
                            }
                        }
                        break;
                    case CMD_CONVERTHTMLTOPDF:
                        {
                            if (argumentCount == 6)
                            {
                                string htmlFile = args[1];
                                string imageFolder = args[2];
                                string pdfFile = args[3];
                                // The parsed page width and height are passed on, but
                                // ConvertHTMLToPDF does not apply them to the output.
                                float PageWidth = 0; float PageHeight = 0;
                                float.TryParse(args[4], out PageWidth);
                                float.TryParse(args[5], out PageHeight);
                                ConvertHTMLToPDF(htmlFile, imageFolder, pdfFile, PageWidth, PageHeight);
                            }
                        }
                        break;
                    case CMD_DRAWPDFIMAGEWATERMARKS:
                        {
                            if (argumentCount == 10)
                            {
                                string pdfFile = args[1];
                                string pdfPassword = args[2];
                                string imgFile = args[3];
                                float XPixel = 0; float YPixel = 0; float width = 0; float height = 0; float Opacity = 0; float rotation = 0;
                                float.TryParse(args[4], out XPixel);
                                float.TryParse(args[5], out YPixel);
                                float.TryParse(args[6], out width);
                                float.TryParse(args[7], out height);
                                float.TryParse(args[8], out Opacity);
                                float.TryParse(args[9], out rotation);
                                // Opacity must lie strictly between 0 and 1, so fully opaque (1)
                                // is rejected. Width and height must be positive. Values that fail
                                // to parse become 0, so nothing is drawn.
                                if (width > 0 && height > 0 && Opacity > 0 && Opacity < 1)
                                {
                                    DrawPDFImageWatermarks(pdfFile, pdfPassword, imgFile, XPixel, YPixel, width, height, Opacity, rotation);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
