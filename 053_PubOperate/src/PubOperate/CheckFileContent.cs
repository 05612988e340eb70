/*
 * Counts the visible text characters in a PDF, Word, Excel or PowerPoint file and leaves the count
 * in intResult. The constructor opens the file through AsPoseFile, parses the page limit, and
 * hands the loaded document to the type-specific method for the first non-null document field.
 * Each of those methods resolves the page range and reads text page by page until it reaches the
 * limit. It then strips line breaks, tabs and spaces and stores the remaining length. WordToPdf
 * and PptToPdf instead render to PDF in memory and count through GetPdfContent, which applies no
 * page limit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using PubMethod;
using PubOperate;

using ZenbeMex;
using ZenbeMex.Tables;
using ZenbeMex.Layout;
using Aspose.Cells;
using Aspose.Slides;
using Aspose.Slides.Animation;
using DraneZo;
using DraneZo.Text;

namespace PubOperate
{
    public class CheckFileContent
    {
        /// <summary>
        /// Stays -1 if the file does not open, the limit is not a number, the document has no
        /// pages, or a counting method throws before setting it; 0 means the selected pages held no
        /// text.
        /// </summary>
        public int intResult = -1;

        /// <summary>
        /// Compared for equality with the number of pages read so far, so 0 reads nothing and gives
        /// a count of 0, while a negative value never matches and every page in the range is read.
        /// </summary>
        public int intDefaultPageNum = -1; //为文档检索内容时的默认页数

        public CheckFileContent(string strFilePath, string strFilePwd, string strPageRange, string strLimitPageNum)
        {
            try
            {
                bool ret = false;
                // ret tells whether the file opened; when it is false, the counting and the
                // cleanup are both skipped and intResult keeps -1.
                PubMethod.AsPoseFile asF = new PubMethod.AsPoseFile(strFilePath, "", strFilePwd, out ret); 

                if (ret)
                {
                    try
                    {
                    // int.Parse throws on a non-numeric limit; the finally below still releases
                    // the documents, and the outer catch logs the error.
                    intDefaultPageNum = int.Parse(strLimitPageNum);

                    // Only the first non-null document among pdfFile, wordFile, excelFile and
                    // pptFile is counted, tested in that order.
                    if (asF.pdfFile != null)
                    {
                        PDFCheckContent(asF.pdfFile, strPageRange);
                    }
                    else if (asF.wordFile != null)
                    {
                        WordCheckContent(asF.wordFile, strPageRange);
                    }
                    else if (asF.excelFile != null)
                    {
                        ExcelCheckContent(asF.excelFile, strPageRange);
                    }
                    else if (asF.pptFile != null)
                    {
                        PPTCheckContent(asF.pptFile, strPageRange);
                    }
                    }
                    finally
                    {
                    // Runs whether or not counting threw, so a failed parse or extraction still
                    // frees the PDF, the presentation and the workbook.
                    if (asF.pdfFile != null)
                    {
                        asF.pdfFile.FreeMemory();
                        asF.pdfFile.Dispose();
                    }
                    if (asF.pptFile != null)
                    {
                        asF.pptFile.Dispose();
                    }
                    if (asF.excelFile != null)
                    {
                        asF.excelFile.Dispose();
                    }
                    }
                }
                PubMethod.pubMethod.memoryDispose(this);

            }
            catch (Exception ex)
            {
                // Any failure that escapes the inner blocks is appended, with the time and stack
                // trace, to errlog.txt in the application's base directory.
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：TOTEXT：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
            }
        }

        //解析PDF
        protected void PDFCheckContent(DraneZo.Document PdfFile, string strPageRange)
        {
            try
            {
                int pageCount = PdfFile.Pages.Count;//PDF总页数
                // A document with no pages returns before intResult is set, so it stays -1 rather
                // than 0.
                if (pageCount == 0)
                {
                    return;
                }

                // GetPage turns the range text into page numbers against pageCount; a null or
                // empty result falls back to every page from 1 to pageCount.
                List<int> pageRange = Fpagenum.GetPage(strPageRange, pageCount);
                if (pageRange == null || pageRange.Count < 1)
                {
                    pageRange = new List<int>();
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRange.Add(i);
                    }
                }

                string strContents = "";

                int pagesRead = 0;
                for (int i = 0; i < pageRange.Count; i++)
                {
                    try
                    {
                        // The limit counts successful pages only. With a limit of 2 and a range of
                        // [3,5,7], pages 3 and 5 are read and the loop stops before 7; if page 5
                        // throws, page 7 is read instead.
                        if (pagesRead == intDefaultPageNum)
                        {
                            break;
                        }

                        TextAbsorber textAbsorber = new TextAbsorber();
                        // PDF pages are addressed by the 1-based number taken straight from the
                        // range, whereas the slide and sheet paths subtract one.
                        PdfFile.Pages[pageRange[i]].Accept(textAbsorber);
                        strContents += textAbsorber.Text.ToString();
                        pagesRead++;
                    }
                    catch
                    {

                    }
                }

                if (!string.IsNullOrEmpty(strContents))
                {
                    // Only the CR LF pair is removed, so a lone line feed still counts; for
                    // example, the text 'ab c', CR LF, 'd' becomes 'abcd' and gives 4.
                    strContents = strContents.Replace("\r\n", "");
                    strContents = strContents.Replace("\t", "");
                    strContents = strContents.Replace(" ", "");

                    intResult = strContents.Length;
                }
                else
                {
                    intResult = 0;
                }

                // TextPrint has an empty body, so this call writes nothing.
                TextPrint("D:\\PDF.txt", strContents);


            }
            catch (Exception ex)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：PDFCheckContent发生错误：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, ex.Source));
            }

        }

        //解析WORD
        protected void WordCheckContent(ZenbeMex.Document wordFile, string strPageRange)
        {
            try
            {
                int pageCount = wordFile.PageCount;//WORD总页数
                if (pageCount == 0)
                {
                    return;
                }

                List<int> pageRange = Fpagenum.GetPage(strPageRange, pageCount);
                if (pageRange == null || pageRange.Count < 1)
                {
                    pageRange = new List<int>();
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRange.Add(i);
                    }
                }

                string strContents = "";

                // All paragraph nodes are gathered once, and for each target page the collector is
                // asked for every paragraph's start page index, which is compared with the 1-based
                // page number.
                NodeCollection paragraphs = wordFile.GetChildNodes(NodeType.Paragraph, true);
                LayoutCollector collector = new LayoutCollector(wordFile);

                int pagesRead = 0;
                //得到包含指定页数文档内容
                for (int i = 0; i < pageRange.Count; i++)
                {
                    try
                    {
                        if (pagesRead == intDefaultPageNum)
                        {
                            break;
                        }

                        bool be = false;

                        // Scans every paragraph for every page in the range, so the work grows
                        // with paragraphs times pages.
                        for (int j = 0; j < paragraphs.Count; j++)
                        {
                            if (collector.GetStartPageIndex(paragraphs[j]) == pageRange[i])
                            {
                                ZenbeMex.Paragraph paragraph = paragraphs[j] as ZenbeMex.Paragraph;

                                if (paragraph != null)
                                {
                                    paragraph.Range.UnlinkFields();

                                    //有些页首或页尾文字不在RUN下 需要循环子集
                                    for (int x = 0; x < paragraph.Runs.Count; x++)
                                    {
                                        strContents += paragraph.Runs[x].Text;
                                    }
                                    be = true;
                                }

                            }
                            else
                            {
                                // Once a matching paragraph has been found, the first non-matching
                                // one ends the scan. This relies on a page's paragraphs being
                                // contiguous in node order, and a matching node that is not a
                                // Paragraph does not set the flag.
                                if (be)
                                {
                                    break;//当遍历到与版本目标页不同的页时，说明当前段落为目标页的最后一段，遍历结束
                                }
                            }
                        }
                        // Counts toward the limit even when no paragraph started on this page.
                        pagesRead++;
                    }
                    catch
                    {

                    }
                }

                if (!string.IsNullOrEmpty(strContents))
                {
                    // Word text loses CR, form feed, tab and space characters; line feeds are kept
                    // and counted.
                    strContents = strContents.Replace("\r", "");
                    strContents = strContents.Replace("\f", "");
                    strContents = strContents.Replace("\t", "");
                    strContents = strContents.Replace(" ", "");

                    intResult = strContents.Length;
                }
                else
                {
                    intResult = 0;
                }

                TextPrint("D:\\Word.txt", strContents);
            }
            catch (Exception ex)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：WordCheckContent：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, ex.Source));
            }

        }

        //解析Excel
        protected void ExcelCheckContent(Aspose.Cells.Workbook excelFile, string strPageRange)
        {
            try
            {

                // Each worksheet is treated as one page, so the range and the limit select sheets.
                int pageCount = excelFile.Worksheets.Count;//Excel总页数
                if (pageCount == 0)
                {
                    return;
                }

                // Collects the text export of every selected sheet as raw bytes; the bytes are
                // decoded only once all sheets have been joined.
                byte[] arryList = new byte[0];
                Aspose.Cells.TxtSaveOptions txtSaveOptions = new Aspose.Cells.TxtSaveOptions();
                // A tab separates the cells, so the tab removal below also drops the cell
                // boundaries.
                txtSaveOptions.Separator = '\t';

                List<int> pageRange = Fpagenum.GetPage(strPageRange, pageCount);
                if (pageRange == null || pageRange.Count < 1)
                {
                    pageRange = new List<int>();
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRange.Add(i);
                    }
                }
                int pagesRead = 0;
                for (int i = 0; i < pageRange.Count; i++)
                {
                    try
                    {
                        if (pagesRead == intDefaultPageNum)
                        {
                            break;
                        }
                        MemoryStream ms = new MemoryStream();

                        // Sheet indexes are 0-based while the range is 1-based; the active sheet
                        // is set before each text save so that each pass exports the chosen sheet.
                        excelFile.Worksheets.ActiveSheetIndex = pageRange[i] - 1;
                        excelFile.Save(ms, txtSaveOptions);
                        ms.Position = 0;
                        byte[] byTemp = ms.ToArray();
                        ms.Close();
                        ms.Dispose();

                        // Grows the buffer by copying the old and new bytes into a fresh array; 10
                        // bytes so far plus a 6-byte sheet gives 16.
                        byte[] nByte = new byte[arryList.Length + byTemp.Length];
                        Array.Copy(arryList, 0, nByte, 0, arryList.Length);
                        Array.Copy(byTemp, 0, nByte, arryList.Length, byTemp.Length);
                        arryList = nByte;
                        pagesRead++;
                    }
                    catch
                    {

                    }
                }

                string strContents = "";
                strContents = Encoding.UTF8.GetString(arryList);

                if (!string.IsNullOrEmpty(strContents))
                {
                    // Doubled quotes are parked as a placeholder, the remaining quotes are
                    // dropped, and then each placeholder becomes one quote, so "a""b" ends as a"b.
                    strContents = strContents.Replace("\"\"", "#*");
                    strContents = strContents.Replace("\"", "");
                    strContents = strContents.Replace("#*", "\"");
                    strContents = strContents.Replace("\r\n", "");
                    strContents = strContents.Replace("\t", "");
                    strContents = strContents.Replace(" ", "");

                    intResult = strContents.Length;
                }
                else
                {
                    intResult = 0;
                }
                TextPrint("D:\\Excel.txt", strContents);
            }
            catch (Exception ex)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：ExcelCheckContent发生错误：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, ex.Source));
            }
        }

        //解析PPT
        protected void PPTCheckContent(Presentation pptFile, string strPageRange)
        {
            try
            {
                int pageCount = pptFile.Slides.Count;//PPT总页数
                if (pageCount == 0)
                {
                    return;
                }

                List<int> pageRange = Fpagenum.GetPage(strPageRange, pageCount);
                if (pageRange == null || pageRange.Count < 1)
                {
                    pageRange = new List<int>();
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRange.Add(i);
                    }
                }

                int pagesRead = 0;
                string strContents = "";
                for (int i = 0; i < pageRange.Count; i++)
                {
                    try
                    {
                        if (pagesRead == intDefaultPageNum)
                        {
                            break;
                        }
                        // Slide indexes are 0-based, so page 1 of the range is slide 0.
                        int pageNum = pageRange[i] - 1;

                        ISlide slide = pptFile.Slides[pageNum];

                        for (int j = 0; j < slide.Shapes.Count; j++)
                        {
                            // Only AutoShape text is counted; a shape of any other type
                            // contributes nothing.
                            AutoShape autoShape = slide.Shapes[j] as AutoShape;
                            if (autoShape != null)
                            {
                                strContents += autoShape.TextFrame.Text;
                            }
                        }

                        pagesRead++;
                    }
                    catch
                    {

                    }
                }

                if (!string.IsNullOrEmpty(strContents))
                {
                    // Slide text loses CR, LF, tab and space characters before its length is
                    // taken.
                    strContents = strContents.Replace("\r", "");
                    strContents = strContents.Replace("\t", "");
                    strContents = strContents.Replace("\n", "");
                    strContents = strContents.Replace(" ", "");

                    intResult = strContents.Length;
                }
                else
                {
                    intResult = 0;
                }
                TextPrint("D:\\PPT.txt", strContents);
            }
            catch (Exception ex)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：PPTCheckContent发生错误：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, ex.Source));
            }
        }

        /// <summary>
        /// Counts text across the given 1-based PDF pages without any page limit and sets intResult
        /// the same way PDFCheckContent does; a page that throws is skipped.
        /// </summary>
        protected void GetPdfContent(DraneZo.Document PdfFile, List<int> pageRange)
        {
            string strContents = "";
            for (int i = 0; i < pageRange.Count; i++)
            {
                try
                {
                    TextAbsorber textAbsorber = new TextAbsorber();
                    PdfFile.Pages[pageRange[i]].Accept(textAbsorber);
                    strContents += textAbsorber.Text.ToString();
                }
                catch
                {

                }
            }

            if (!string.IsNullOrEmpty(strContents))
            {
                strContents = strContents.Replace("\r\n", "");
                strContents = strContents.Replace("\t", "");
                strContents = strContents.Replace(" ", "");

                intResult = strContents.Length;
            }
            else
            {
                intResult = 0;
            }
        }

        /// <summary>
        /// Has an empty body, so every call does nothing and no text file is produced.
        /// </summary>
        protected void TextPrint(string strPath, string strContent)
        {
        }

        /// <summary>
        /// Renders the Word document to PDF in a memory stream, reopens it as a PDF and counts it
        /// with GetPdfContent; the range is resolved against the Word page count, not the PDF's.
        /// </summary>
        protected void WordToPdf(ZenbeMex.Document wordFile, string strPageRange)
        {
            try
            {
                int pageCount = wordFile.PageCount;//WORD总页数
                if (pageCount == 0)
                {
                    return;
                }
                // The options fix PDF 1.5 output, embed all fonts, compress images as JPEG at
                // quality 100 and leave text uncompressed.
                ZenbeMex.Saving.PdfSaveOptions pdfOptions = new ZenbeMex.Saving.PdfSaveOptions();
                pdfOptions.SaveFormat = ZenbeMex.SaveFormat.Pdf;
                pdfOptions.JpegQuality = 100;
                pdfOptions.Compliance = ZenbeMex.Saving.PdfCompliance.Pdf15;
                pdfOptions.CreateNoteHyperlinks = true;
                pdfOptions.ExportDocumentStructure = true;
                pdfOptions.FontEmbeddingMode = ZenbeMex.Saving.PdfFontEmbeddingMode.EmbedAll;
                pdfOptions.ImageCompression = ZenbeMex.Saving.PdfImageCompression.Jpeg;
                pdfOptions.TextCompression = ZenbeMex.Saving.PdfTextCompression.None;
                MemoryStream stream = new MemoryStream();
                wordFile.Save(stream, pdfOptions);

                DraneZo.Document PdfFile = new DraneZo.Document(stream);
                stream.Flush();

                List<int> pageRange = Fpagenum.GetPage(strPageRange, pageCount);
                if (pageRange == null || pageRange.Count < 1)
                {
                    pageRange = new List<int>();
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRange.Add(i);
                    }
                }

                GetPdfContent(PdfFile, pageRange);

                PdfFile.FreeMemory();
                PdfFile.Dispose();
                stream.Close();
                stream.Dispose();

            }
            catch (Exception ex)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：WordCheckContent：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, ex.Source));
            }
        }

        /// <summary>
        /// Follows the same steps as WordToPdf for a presentation: save to PDF in memory, reopen
        /// it, and count through GetPdfContent, with the range taken against the slide count.
        /// </summary>
        protected void PptToPdf(Presentation pptFile, string strPageRange)
        {
            try
            {
                int pageCount = pptFile.Slides.Count;//总页数
                if (pageCount == 0)
                {
                    return;
                }

                Stream stream = new MemoryStream();

                pptFile.Save(stream, Aspose.Slides.Export.SaveFormat.Pdf);

                DraneZo.Document PdfFile = new DraneZo.Document(stream);
                stream.Flush();
                List<int> pageRange = Fpagenum.GetPage(strPageRange, pageCount);
                if (pageRange == null || pageRange.Count < 1)
                {
                    pageRange = new List<int>();
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRange.Add(i);
                    }
                }

                GetPdfContent(PdfFile, pageRange);

                PdfFile.FreeMemory();
                PdfFile.Dispose();
                stream.Close();
                stream.Dispose();

            }
            catch (Exception ex)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), String.Format("{0}：PPTCheckContent发生错误：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, ex.Source));
            }
        }
    }
}
