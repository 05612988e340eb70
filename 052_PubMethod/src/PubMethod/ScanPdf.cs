/*
 * Rebuilds a PDF document as image-only pages. Each source page is rendered to JPEG at resolution
 * 150 and quality 100, then placed as a full-page background stamp on a new margin-free page of
 * the same size. A page whose conversion throws is copied into the result unchanged instead, so
 * the output keeps the source page count and order. Null input or a document with no pages yields
 * null.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Devices;

namespace PubMethod
{
    /// <summary>
    /// 生成扫描件
    /// </summary>
    public class ScanPdf
    {
        /// <summary>
        /// 生成扫描件
        /// </summary>
        /// <param name="pdfFile">原始Pdf格式</param>
        /// <returns>生成的扫描件</returns>
        public static Document ToScanPdf(Document pdfFile)
        {
            if (pdfFile == null)
                return null;

            int pageCount = pdfFile.Pages.Count;

            if (pageCount == 0)
                return null;

            Document pdfDocument = new Document();
                                                    //设置图片类型
            JpegDevice jpegDevice = new JpegDevice(new Resolution(150), 100);

            // Page indexes run from 1 to pageCount inclusive, matching the one-based indexing this
            // loop uses on the source collection.
            for (int page = 1; page <= pageCount; page++) //循环转码
            {
                MemoryStream memoryStreampngFile = null;
                Page pageSrc = pdfFile.Pages[page];
                Page pageNew = null;

                try
                {
                    memoryStreampngFile = new MemoryStream();

                    jpegDevice.Process(pageSrc, memoryStreampngFile);

                    ImageStamp imageStamp = new ImageStamp(memoryStreampngFile);  //创建水印对象
                    imageStamp.Background = true;
                    imageStamp.XIndent = 0;
                    imageStamp.YIndent = 0;
                    imageStamp.Opacity = 1;

                    imageStamp.Width = pageSrc.Rect.Width;
                    imageStamp.Height = pageSrc.Rect.Height;

                    pageNew = pdfDocument.Pages.Add();
                    pageNew.PageInfo.Margin.Bottom = 0;
                    pageNew.PageInfo.Margin.Top = 0;
                    pageNew.PageInfo.Margin.Left = 0;
                    pageNew.PageInfo.Margin.Right = 0;
                    pageNew.SetPageSize(imageStamp.Width, imageStamp.Height);
                    pageNew.AddStamp(imageStamp);
                }
                catch
                {
                    // If the failure came after the new page was added, that page is removed
                    // first, so the source page takes its slot and no blank page is left behind.
                    if (pageNew != null)
                        pdfDocument.Pages.Remove(pageNew);
                    pdfDocument.Pages.Add(pageSrc);
                }
                finally
                {
                    // A fresh stream is made for each page and released here whether the stamp
                    // succeeded or not.
                    if (memoryStreampngFile != null)
                    {
                        memoryStreampngFile.Close();
                        memoryStreampngFile.Dispose();
                    }
                }
            }
            return pdfDocument;
        }
    }
}
