/*
 * Compresses one PDF into a new file, optionally stamping a diagonal text watermark on its first
 * pages beforehand. PdfCompress copies the source pages into a fresh document and hands it to
 * pdfCompress.PdfCompressByAspose. If that fails, it rebuilds the copy and retries with per-image
 * recompression in place of the library's image options. The result is saved to memory first, and
 * the output file is written only when it is smaller than the input. The return value 0, 1 or 2 is
 * what Program.Main returns as the exit code.
 */
using DraneZo;
using DraneZo.Facades;
using PubOperate;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using FontStyle = DraneZo.Facades.FontStyle;
using HorizontalAlignment = DraneZo.HorizontalAlignment;
using Point = DraneZo.Point;
using VerticalAlignment = DraneZo.VerticalAlignment;

internal class OperPdf
{
    public OperPdf()
    {
    }

    /// <summary>
    /// Returns 0 when outFile was written, 2 when the compressed PDF is not smaller than the source
    /// (nothing is written), and 1 when a step outside the per-page and font handling throws.
    /// waterPageNum counts pages from the first, so 3 stamps pages 1 to 3; zero or an empty
    /// waterTxt means no stamp. compType is cast to CompressType, and Quality goes to the image
    /// encoder.
    /// </summary>
    public int PdfCompress(string pdfFile, string outFile, int Quality, string filePwd, string waterTxt, int waterPageNum, int compType)
    {
        int result = 1;
        Document document = null;
        Document compressedDocument = null;
        Document retryDocument = null;
        try
        {
            TextStamp textStamp = null;
            if (!string.IsNullOrEmpty(waterTxt) && waterPageNum > 0)
            {
                textStamp = new TextStamp(new FormattedText(waterTxt, System.Drawing.Color.Blue, System.Drawing.Color.Transparent, FontStyle.Helvetica, DraneZo.Facades.EncodingType.Winansi, true, 50f));
                textStamp.Opacity = 0.5;
                textStamp.RotateAngle = 45.0;
                textStamp.HorizontalAlignment = HorizontalAlignment.Center;
                textStamp.VerticalAlignment = VerticalAlignment.Center;
                try
                {
                    // Looks for a font whose lower-case family name contains this text; if none
                    // matches, arial.ttf in the system Fonts folder is used. Any failure here is
                    // swallowed and the stamp keeps its default font.
                    string fontName = "simsun";
                    if (!string.IsNullOrEmpty(fontName))
                    {
                        Dictionary<string, string> FontList = Util.GetFontList();
                        string fontPath = "";
                        foreach (KeyValuePair<string, string> kvp in FontList)
                        {
                            if (kvp.Key.IndexOf(fontName)>=0)
                            {
                                fontPath = kvp.Value;
                                break;
                            }    
                        }
                        if (string.IsNullOrEmpty(fontPath))
                        {
                            string sysPath = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System)).FullName;
                            fontPath = Path.Combine(sysPath, "Fonts\\arial.ttf");
                        }
                        if (!string.IsNullOrEmpty(fontPath))
                        {
                            textStamp.TextState.Font = DraneZo.Text.FontRepository.OpenFont(fontPath);
                        }
                    }
                }
                catch
                {
                }
            }
            document = new Document(pdfFile, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
            FileInfo fileInfo = new FileInfo(pdfFile);
            compressedDocument = new Document();
            // Pages are 1-based. A page that fails to stamp or copy is left out of the copy
            // instead of ending the run, and memory is trimmed after each page that was added.
            for (int i = 1; i <= document.Pages.Count; i++)
            {
                try
                {
                    if (textStamp != null && i <= waterPageNum)
                    {
                        document.Pages[i].AddStamp(textStamp);
                    }
                    Page page = document.Pages[i];
                    compressedDocument.Pages.Add(page);
                }
                catch
                {
                    continue;
                }
                Util.memoryDispose();
            }
            try
            {
                // The first attempt lets the optimizer recompress images. If it throws, the copy
                // is rebuilt from the source pages, which already carry the stamp, and compressed
                // again with bImgCompressByAspose false so images are re-encoded one by one. An
                // exception from this second attempt reaches the outer catch and leaves result at
                // 1.
                pdfCompress.PdfCompressByAspose(compressedDocument, (CompressType)compType, Quality, 72, true, "");
            }
            catch
            {
                retryDocument = new Document();
                for (int j = 1; j <= document.Pages.Count; j++)
                {
                    try
                    {
                        retryDocument.Pages.Add(document.Pages[j]);
                    }
                    catch
                    {
                    }
                }
                pdfCompress.PdfCompressByAspose(retryDocument, (CompressType)compType, Quality, 72, false, "");
                compressedDocument.FreeMemory();
                compressedDocument.Dispose();
                compressedDocument = null;
                compressedDocument = retryDocument;
            }

            MemoryStream memoryStream = new MemoryStream();
            compressedDocument.Save(memoryStream, DraneZo.SaveFormat.Pdf);
            // Example: a 5,000,000-byte source that compresses to 5,100,000 bytes returns 2 and
            // leaves outFile untouched.
            if (memoryStream.Length >= fileInfo.Length)
            {
                result = 2;
            }
            else
            {
                compressedDocument.Save(outFile);
                result = 0;
            }
            memoryStream.Close();
        }
        catch (Exception ex)
        {
            Util.writelog(string.Format("失败：{0}{1}", ex.Message, ex.StackTrace));
        }
        finally
        {
            if (document != null)
            {
                document.FreeMemory();
                document.Dispose();
            }
            if (compressedDocument != null)
            {
                compressedDocument.FreeMemory();
                compressedDocument.Dispose();
            }
        }
        return result;
    }
}
