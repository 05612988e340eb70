/*
 * Converts a PDF, Word, PowerPoint or Excel file into images, one per page or per sheet, and
 * reports progress and output paths through an INI file. The constructor does the whole job. It
 * opens the input with AsPoseFile and splits the page range on ';'. For each range it creates an
 * output folder and then takes one of three routes: it renders PDF pages with PDFCIMG; it converts
 * Word, PowerPoint or (when Kind is 3) Excel to PDF with ToPdf and then calls PDFCIMG; or it
 * stacks sheet pages with ExcelToImg. intResult carries the outcome as 0 or -1, and nOutFileIndex
 * numbers every path written under the outputfiles section across all ranges. GetCompressSize
 * estimates the total JPEG size of a PDF from a sample of rendered pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Devices;
using Aspose.Cells.Rendering;
using Aspose.Cells;
using DraneZo;
using PubMethod;
using System.Drawing;
using System.Drawing.Imaging;

namespace PubOperate
{
    /// <summary>
    /// Does all of its work in the constructor; callers read intResult once construction returns.
    /// </summary>
    public class ToImg
    {
        /// <summary>
        /// Set to 0 when PDFCIMG, ExcelToImg or GetCompressSize finishes. Set to -1 when the input
        /// cannot be opened, has no pages or sheets, throws, or yields no sample page. It keeps its
        /// default 0 when the constructor succeeds without any step setting it.
        /// </summary>
        public int intResult;

        /// <summary>
        /// Running counter for the file_N keys in the outputfiles section. PDFCIMG and ExcelToImg
        /// share it and nothing resets it, so keys stay unique across all ranges of one conversion:
        /// two ranges of 3 and 2 pages give file_0 to file_4.
        /// </summary>
        private int nOutFileIndex = 0;

        /// <summary>
        /// Kind and Quality arrive as strings and go through int.Parse, so a non-numeric value
        /// throws, lands in the catch below and sets intResult to -1. The progStart and progEnd
        /// arguments are overwritten for each range before they are used.
        /// </summary>
        public ToImg(string taskType, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt,
            string filePwd, string Quality, string Kind, int nWatermark, string strWatermarkPath, bool bImgMerge, int progStart = 5, int progEnd = 100)
        {
            // Declared outside the try so the cleanup after the catch can still see the folder of
            // the range that was being processed when an exception hit; it holds only the most
            // recent range's folder.
            string strOutPathOriginal = string.Empty;
            try
            {
                int nKind = int.Parse(Kind);

                // A null range becomes empty, which the split below turns into a single pass with
                // an empty range string.
                if (pageRange == null)
                {
                    pageRange = string.Empty;
                }
                else
                {
                    pageRange = Fpagenum.strMergeNum(pageRange, true);
                }
                bool bresult = false;
                // bresult reports whether the input could be opened. Whichever of pdfFile,
                // wordFile, pptFile or excelFile is non-null decides the branch below, and they
                // are tested in that order.
                AsPoseFile asposeFile = new AsPoseFile(filesPath, iniPath, filePwd, out bresult);
                if (bresult)
                {
                    // The file name without extension, passed through ReplaceFileNameStr, is the
                    // stem for both the output folder and every image path.
                    string filename = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));

                    // Each ';'-separated range is converted on its own pass, with its own output
                    // folder and its own slice of the progress scale.
                    string[] pages = pageRange.Split(';');

                    int filecount = 0;
                    for (int p = 0; p < pages.Length; p++)
                    {
                        strOutPathOriginal = string.Empty;
                        // Overseas builds name the folder <name>_ToImage; others use
                        // <name>_<TASKNAME>_<product name>. SubFilePathStr gets 0 and 230 here,
                        // and 1 and 250 for the file stem below.
                        if (GlobsytaFenble.bIsOverseas)
                        {
                            strOutPathOriginal = pubMethod.SubFilePathStr(outPath, filename + "_ToImage", 0, 230);
                        }
                        else
                        {
                            strOutPathOriginal = pubMethod.SubFilePathStr(outPath, filename + "_" + GlobsytaFenble.strTaskName.ToUpper() + "_" + GlobsytaFenble.strProductName, 0, 230);
                        }
                        // An existing folder is not reused. Instead a random number from 1000 to
                        // 9998 is appended, so an overseas folder name then ends in something like
                        // _4821_ToImage.
                        if (Directory.Exists(strOutPathOriginal) == true)
                        {
                            Random rd = new Random();
                            int intNum = rd.Next(1000, 9999);
                            if (GlobsytaFenble.bIsOverseas)
                            {
                                strOutPathOriginal = pubMethod.SubFilePathStr(outPath, filename, 0, 230);
                                strOutPathOriginal = strOutPathOriginal + "_" + intNum.ToString() + "_ToImage";
                            }
                            else
                            {
                                strOutPathOriginal = pubMethod.SubFilePathStr(outPath, filename + "_" + GlobsytaFenble.strTaskName.ToUpper() + "_" + GlobsytaFenble.strProductName, 0, 230);
                                strOutPathOriginal = strOutPathOriginal + "_" + intNum.ToString();
                            }
                        }
                        // CreateDirectory is skipped when the suffixed folder also exists, and in
                        // that case the range writes into the existing folder.
                        if (System.IO.Directory.Exists(strOutPathOriginal) == false)
                        {
                            System.IO.Directory.CreateDirectory(strOutPathOriginal);
                        }

                        // Integer division spreads 95 points across the ranges after the first 5.
                        // With 3 ranges, 95/3 = 31, giving slices 5-36, 36-67 and 67-98. A single
                        // range gives 5-100, which the clamp lowers to 99, so 100 is written only
                        // after cleanup at the end.
                        progStart = (95 / pages.Length) * p + 5;
                        progEnd = (95 / pages.Length) * (p + 1) + 5;
                        if (progEnd > 99)
                        {
                            progEnd = 99;
                        }

                        // fileOutPath is a stem, not a file: the image methods append _<page
                        // number> and an extension, as in <stem>_3.png.
                        string fileOutPath = pubMethod.SubFilePathStr(strOutPathOriginal, filename, 1, 250);
                        if (asposeFile.pdfFile != null)
                        {
                            // The range string is passed on unchanged, and PDFCIMG picks the pages
                            // itself. pdfFile stays open across ranges and is disposed in the
                            // cleanup block.
                            PDFCIMG(asposeFile.pdfFile, fileOutPath, pages[p], iniPath, tempFolder, fileExt, filePwd, Quality, Kind, nWatermark, strWatermarkPath, bImgMerge, progStart, progEnd);

                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");

                            // This adds the number of pages in the selected range, or the total
                            // page count when the range selects none.
                            List<int> rangePages = Fpagenum.GetPage(pages[p].Replace(";", ","), asposeFile.pdfFile.Pages.Count);
                            filecount += (rangePages == null || rangePages.Count < 1) ? asposeFile.pdfFile.Pages.Count : rangePages.Count;
                        }
                        else if (asposeFile.wordFile != null)
                        {
                            // Word, PowerPoint and Kind 3 Excel share a two-step route. ToPdf
                            // converts only this range, using the first half of the progress
                            // slice. PDFCIMG then renders every page of the result (empty range)
                            // in the second half. With a 5-99 slice the midpoint is (94/2)+5 = 52.
                            ToPdf tpdf = new ToPdf();
                            tpdf.WORDtoPDF(taskType, asposeFile.wordFile, string.Empty,
                                iniPath, pages[p], tempFolder, fileExt, filePwd, progStart, (((progEnd - progStart) / 2) + progStart), 0, null, "0");
                            // The converted PDF replaces pdfFile for this range and is freed once
                            // its pages are counted, so the next range converts the Word file again.
                            asposeFile.pdfFile = tpdf.pdfoutFile;

                            iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) / 2) + progStart).ToString(), "");

                            PDFCIMG(asposeFile.pdfFile, fileOutPath, "", iniPath, tempFolder, fileExt, filePwd, Quality, Kind, nWatermark, strWatermarkPath, bImgMerge,
                                (((progEnd - progStart) / 2) + progStart), progEnd);

                            // Every page of the converted PDF becomes an image, so its full page
                            // count is added.
                            filecount += asposeFile.pdfFile.Pages.Count;
                            asposeFile.pdfFile.FreeMemory();
                            asposeFile.pdfFile.Dispose();
                            // Nulling pdfFile matters beyond memory: the branch chain tests
                            // pdfFile first, so leaving it set would send the next range down the
                            // PDF branch instead of converting the Word file.
                            asposeFile.pdfFile = null;

                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                        }
                        else if (asposeFile.pptFile != null)
                        {
                            // Same route as the Word branch, with PPTtoPDF doing the conversion.
                            // Again pdfFile is nulled afterwards so the next range reaches this
                            // branch.
                            ToPdf tpdf = new ToPdf();
                            tpdf.PPTtoPDF(taskType, asposeFile.pptFile, string.Empty,
                                iniPath, pages[p], tempFolder, fileExt, filePwd, progStart, (((progEnd - progStart) / 2) + progStart), 0, null, "0");
                            asposeFile.pdfFile = tpdf.pdfoutFile;

                            iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) / 2) + progStart).ToString(), "");

                            PDFCIMG(asposeFile.pdfFile, fileOutPath, "", iniPath, tempFolder, fileExt, filePwd, Quality, Kind, nWatermark, strWatermarkPath, bImgMerge,
                                (((progEnd - progStart) / 2) + progStart), progEnd);

                            filecount += asposeFile.pdfFile.Pages.Count;
                            asposeFile.pdfFile.FreeMemory();
                            asposeFile.pdfFile.Dispose();
                            asposeFile.pdfFile = null;

                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                        }
                        else if (asposeFile.excelFile != null)
                        {
                            if (nKind == 3)//excel to pdf to image 特殊需求：先保留excel样式再 pdf to img
                            {
                                ToPdf tpdf = new ToPdf();
                                // Unlike the Word and PowerPoint calls, EXCELtoPDF receives an
                                // extra "1" argument; what it selects is decided inside ToPdf.
                                tpdf.EXCELtoPDF(taskType, asposeFile.excelFile, string.Empty,
                                    iniPath, pages[p], tempFolder, fileExt, filePwd, progStart, (((progEnd - progStart) / 2) + progStart), 0, null, "1", "0");
                                asposeFile.pdfFile = tpdf.pdfoutFile;

                                iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) / 2) + progStart).ToString(), "");

                                PDFCIMG(asposeFile.pdfFile, fileOutPath, "", iniPath, tempFolder, fileExt, filePwd, Quality, Kind, nWatermark, strWatermarkPath, bImgMerge,
                                    (((progEnd - progStart) / 2) + progStart), progEnd);

                                filecount += asposeFile.pdfFile.Pages.Count;
                                asposeFile.pdfFile.FreeMemory();
                                asposeFile.pdfFile.Dispose();
                                asposeFile.pdfFile = null;

                                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                            }
                            else
                            {
                                // Other Kind values render worksheets straight to images; here the
                                // range selects worksheets, not printed pages.
                                ExcelToImg(asposeFile.excelFile, fileOutPath, pages[p],
                                    iniPath, tempFolder, fileExt, filePwd, Quality, Kind, progStart, progEnd);

                                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");

                                // This adds the number of sheets selected, or the total sheet
                                // count when the range selects none.
                                List<int> rangeSheets = Fpagenum.GetPage(pages[p], asposeFile.excelFile.Worksheets.Count);
                                filecount += (rangeSheets == null || rangeSheets.Count < 1) ? asposeFile.excelFile.Worksheets.Count : rangeSheets.Count;
                            }
                        }
                    }
                    // filecount is the total over all ranges and is written once, after the loop.
                    iniHelp.Write(iniPath, "outputfiles", "filecount", filecount.ToString(), "");

                    //释放内存
                    try
                    {
                        // Disposes the inputs that are still open; for the converted routes the
                        // PDF was already disposed and nulled in its branch. Any failure here is
                        // swallowed so progress still reaches 100.
                        if (asposeFile.pdfFile != null)
                        {
                            asposeFile.pdfFile.FreeMemory();
                            asposeFile.pdfFile.Dispose();
                        }
                        if (asposeFile.pptFile != null)
                        {
                            asposeFile.pptFile.Dispose();
                        }
                        if (asposeFile.excelFile != null)
                        {
                            asposeFile.excelFile.Dispose();
                        }
                    }
                    catch { }
                    iniHelp.Write(iniPath, "progress", "progress", "100", "");
                }
                else
                {
                    // The input could not be opened. Nothing is converted, and strOutPathOriginal
                    // stays empty, so no folder is touched below.
                    intResult = -1;
                }
            }
            catch (Exception ex)
            {
                // The log line holds the current time, the message and the stack trace, written to
                // errlog.txt in the application's base folder.
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOIMG：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
                intResult = -1;
            }
            //直接不输出转换结果，不阻塞后续流程
            if (!string.IsNullOrEmpty(strOutPathOriginal))
            {
                // The latest range's folder is deleted when the conversion failed or the folder
                // holds zero bytes.
                if (-1 == intResult || pubMethod.GetDirectoryFileSize(strOutPathOriginal) == 0)
                {
                    pubMethod.DeleteFolder(strOutPathOriginal);
                }
            }
            pubMethod.memoryDispose(this);
        }

        #region PDF TO OIMG

        /// <summary>
        /// Renders the selected pages of pdfFile to one image each, named
        /// &lt;fileOutPath&gt;_&lt;page&gt;.&lt;ext&gt;, optionally stamping a watermark image.
        /// Page entries are 1-based. When GetPage returns null or nothing, every page is rendered.
        /// Progress moves from progStart to progEnd as pages finish.
        /// </summary>
        internal void PDFCIMG(DraneZo.Document pdfFile, string fileOutPath, string pageRange, string iniPath, string tempFname, string fileExt, string filePwd,
            string Quality, string Kind, int nWatermark, string strWatermarkPath, bool bImgMerge, int progStart = 0, int progEnd = 100)
        {
            // An empty iniPath means there is no INI to report to, and it suppresses the
            // outputfiles and progress writes inside the loop.
            bool bFrompub = string.IsNullOrEmpty(iniPath);
            int nKind = int.Parse(Kind);
            int nquity = int.Parse(Quality);
            Resolution resolution;
            // Kind 3 uses Quality as the DPI, so Quality 150 renders at 150 DPI; any other Kind
            // renders at 300. JPEG quality is 100 in both cases.
            if (nKind == 3)
            {
                resolution = new Resolution(nquity);
            }
            else
            {
                resolution = new Resolution(300);
            }
            BmpDevice bmpDevice = new BmpDevice(resolution);
            EmfDevice emfDevice = new EmfDevice(resolution);
            GifDevice gifDevice = new GifDevice(resolution);
            JpegDevice jpegDevice = new JpegDevice(resolution, 100);
            PngDevice pngDevice = new PngDevice(resolution);
            TiffDevice tiffDevice = new TiffDevice(resolution);


            int filecount = pdfFile.Pages.Count;
            // A document with no pages sets intResult to -1 and writes nothing, and the caller
            // moves on to the next range.
            if (filecount == 0)
            {
                intResult = -1;
                return;
            }
            // Any ';' in the range becomes ',' before parsing.
            List<int> pageList = Fpagenum.GetPage(pageRange.Replace(";", ","), filecount);
            // When nothing is selected, the list is filled with 1 to filecount, so all pages are
            // rendered in order.
            if (pageList == null || pageList.Count < 1)
            {
                pageList = new List<int>();
                for (int p = 1; p <= filecount; p++)
                {
                    pageList.Add(p);
                }
            }

            //增加pdf水印
            bool bWatermark = false;
            // The watermark needs both a positive nWatermark and a non-empty path; beyond being
            // positive, the value of nWatermark is not read.
            if (nWatermark > 0 && !string.IsNullOrEmpty(strWatermarkPath))
            {
                bWatermark = true;
            }
            // When watermarking, wmPdfFile receives exactly one page per loop pass, so its page
            // i+1 matches pageList[i]. The i+1 and nPageIndex lookups below rely on this
            // alignment. The document is created even without a watermark and disposed after the
            // loop.
            DraneZo.Document wmPdfFile = new DraneZo.Document();
            ImageStamp stamp = null;
            if (bWatermark)
            {
                // The watermark file is opened as a Bitmap only to read its pixel size for the
                // stamp, then disposed. The stamp sits in the bottom-right corner, 50 in from each
                // edge, drawn over the page content at full opacity.
                Bitmap wmIma = new Bitmap(strWatermarkPath);
                stamp = new ImageStamp(strWatermarkPath);
                stamp.Background = false;
                stamp.RightMargin = 50;
                stamp.BottomMargin = 50;

                stamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
                stamp.VerticalAlignment = DraneZo.VerticalAlignment.Bottom;
                stamp.Width = wmIma.Width;
                stamp.Height = wmIma.Height;
                stamp.Opacity = 1;
                wmIma.Dispose();
            }
            //创建新图片，50000像素生成一次保存
            int sumheight = 0;
            // In merge mode, pages are grouped into runs of up to about 50000 pixels of height,
            // and only the last image of each run carries the watermark.
            int height = 50000;
            string lastimgpath = "";

            for (int i = 0; i < pageList.Count; i++)
            {
                int idx = pageList[i];
                // Names use the source page number, not the loop position, so page 7 gives
                // <stem>_7 even when it is the first page selected.
                string imgPath = string.Format("{0}_{1}", fileOutPath, idx);
                string outfilepath = imgPath;
                // If copying the page throws, a blank page is added instead so the page count
                // stays in step with the loop. Pages is 1-based, so Pages.Count is the page just
                // added.
                if (bWatermark)
                {
                    try
                    {
                        wmPdfFile.Pages.Add(pdfFile.Pages[idx]);
                    }
                    catch
                    {
                        wmPdfFile.Pages.Add();
                    }
                    wmPdfFile.Pages[wmPdfFile.Pages.Count].AddStamp(stamp);
                }
                string filepath = "";
                // Without merging, each watermarked page is rendered from wmPdfFile. With merging,
                // only the final page is; earlier run ends are redone later by AddWatermarkToImg.
                switch (fileExt)
                {
                    case "bmp":
                        filepath = imgPath + ".bmp";
                        outfilepath = outfilepath + ".bmp";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            // Page i+1 of wmPdfFile is the stamped copy of pageList[i].
                            bmpDevice.Process(wmPdfFile.Pages[i + 1], filepath);
                        }
                        else
                        {
                            bmpDevice.Process(pdfFile.Pages[idx], filepath);
                        }
                        break;
                    case "emf":
                        filepath = imgPath + ".emf";
                        outfilepath = outfilepath + ".emf";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            emfDevice.Process(wmPdfFile.Pages[i + 1], filepath);
                        }
                        else
                        {
                            emfDevice.Process(pdfFile.Pages[idx], filepath);
                        }
                        break;
                    case "gif":
                        filepath = imgPath + ".gif";
                        outfilepath = outfilepath + ".gif";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            gifDevice.Process(wmPdfFile.Pages[i + 1], filepath);
                        }
                        else
                        {
                            gifDevice.Process(pdfFile.Pages[idx], filepath);
                        }
                        break;
                    case "jpg":
                        filepath = imgPath + ".jpg";
                        outfilepath = outfilepath + ".jpg";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            jpegDevice.Process(wmPdfFile.Pages[i + 1], filepath);
                        }
                        else
                        {
                            jpegDevice.Process(pdfFile.Pages[idx], filepath);
                        }
                        break;
                    case "png":
                        filepath = imgPath + ".png";
                        outfilepath = outfilepath + ".png";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            pngDevice.Process(wmPdfFile.Pages[i + 1], filepath);
                        }
                        else
                        {
                            pngDevice.Process(pdfFile.Pages[idx], filepath);
                        }
                        break;
                    case "tif":
                        filepath = imgPath + ".tif";
                        outfilepath = outfilepath + ".tif";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            // TiffDevice takes a document and a 1-based from-to page span rather
                            // than a single page, so one page is passed as i+1 to i+1.
                            tiffDevice.Process(wmPdfFile, i + 1, i + 1, filepath);
                        }
                        else
                        {
                            tiffDevice.Process(pdfFile, idx, idx, filepath);
                        }
                        break;
                    // No WMF device is used here: the page is rendered to a temporary BMP, which
                    // System.Drawing re-saves as WMF, and then the BMP is deleted, with a failed
                    // delete ignored.
                    case "wmf":
                        filepath = imgPath + ".wmf";
                        outfilepath = outfilepath + ".wmf";
                        if (bWatermark && (!bImgMerge || i == pageList.Count - 1))
                        {
                            bmpDevice.Process(wmPdfFile.Pages[i + 1], imgPath + ".bmp");
                        }
                        else
                        {
                            bmpDevice.Process(pdfFile.Pages[idx], imgPath + ".bmp");
                        }
                        Bitmap bmp = new Bitmap(imgPath + ".bmp");
                        bmp.Save(filepath, ImageFormat.Wmf);
                        bmp.Dispose();
                        try
                        {
                            File.Delete(imgPath + ".bmp");
                        }
                        catch { }
                        break;
                }

                //merge
                if (bWatermark && bImgMerge)
                {
                    // Keeps a running total of image heights in the current run. When this image
                    // pushes the total past 50000, the previous image ends the run. That image is
                    // re-rendered with the watermark from wmPdfFile page i, which holds
                    // pageList[i-1], and a new run starts with this image's height. With
                    // 20000-pixel pages the total goes 20000, 40000, then 60000 at the third, so
                    // the second image is watermarked and the count restarts at 20000.
                    int nWidth = 0;
                    int nHeight = 0;
                    // If the image size cannot be read, this image is left out of the height
                    // count.
                    if (pubMethod.GetPicResolution(filepath, ref nWidth, ref nHeight))
                    {
                        sumheight += nHeight;
                        if (sumheight > height)
                        {
                            sumheight = nHeight;
                            if (!string.IsNullOrEmpty(lastimgpath))
                            {
                                //文件创建时间保持
                                AddWatermarkToImg(wmPdfFile, lastimgpath, fileExt, nKind == 3 ? nquity : 300, i);
                                // Re-rendering made the previous file newer than this one, so the
                                // two last-write times are swapped to keep them in page order.
                                DateTime lastCreateTime = File.GetLastWriteTime(filepath);//获取读写时间
                                File.SetLastWriteTime(filepath, File.GetLastWriteTime(lastimgpath + "." + fileExt));
                                File.SetLastWriteTime(lastimgpath + "." + fileExt, lastCreateTime);
                            }
                        }
                    }
                }
                // Stored as the stem without an extension; the extension is appended whenever the
                // path is used.
                lastimgpath = imgPath;
                pubMethod.memoryDispose(this);

                if (!bFrompub)
                {
                    // The post-increment makes the first output file_0. For progress with start 5,
                    // end 99 and 4 pages, the value is 5+94/4 = 28 after the first page and
                    // 5+376/4 = 99 after the last.
                    iniHelp.Write(iniPath, "outputfiles", "file_" + (nOutFileIndex++).ToString(), outfilepath, "");
                    iniHelp.Write(iniPath, "progress", "progress", ((((i + 1) * (progEnd - progStart)) / pageList.Count) + progStart).ToString(), "");
                }
            }
            if (wmPdfFile != null)
            {
                wmPdfFile.FreeMemory();
                wmPdfFile.Dispose();
            }
            intResult = 0;
        }
        #endregion

        #region EXCEL TO OIMG

        /// <summary>
        /// Renders each selected worksheet to a single image: the sheet's printed pages are
        /// rendered, then stacked top to bottom. Quality does not change the sheet rendering here.
        /// </summary>
        internal void ExcelToImg(Aspose.Cells.Workbook excelFile, string fileOutPath, string pageRange, string iniPath, string tempFname, string fileExt, string filePwd, string Quality, string Kind, int progStart = 0, int progEnd = 100)
        {

            int filecount = excelFile.Worksheets.Count;
            if (filecount == 0)
            {
                intResult = -1;
                return;
            }
            List<int> pageList = Fpagenum.GetPage(pageRange, filecount);
            if (pageList == null || pageList.Count < 1)
            {
                pageList = new List<int>();
                for (int p = 1; p <= filecount; p++)
                {
                    pageList.Add(p);
                }
            }

            int nKind = int.Parse(Kind);
            int nquity = int.Parse(Quality);

            Resolution resolution = new Resolution(300);
            BmpDevice bmpDevice = new BmpDevice();
            EmfDevice emfDevice = new EmfDevice();
            GifDevice gifDevice = new GifDevice();
            JpegDevice jpegDevice = new JpegDevice(resolution, 100);
            PngDevice pngDevice = new PngDevice(resolution);
            TiffDevice tiffDevice = new TiffDevice();

            for (int i = 0; i < pageList.Count; i++)
            {
                int idx = pageList[i];
                string imgPath = string.Format("{0}_{1}", fileOutPath, idx);
                string outfilepath = "";
                // idx counts worksheets from 1 and Worksheets indexes from 0, so sheet 1 is
                // Worksheets[0].
                Worksheet worksheet = excelFile.Worksheets[idx - 1];

                Aspose.Cells.Rendering.ImageOrPrintOptions imOption = new Aspose.Cells.Rendering.ImageOrPrintOptions();
                // An unknown extension falls back to JPEG with a .jpg name.
                switch (fileExt)
                {
                    case "bmp":
                        outfilepath = imgPath + ".bmp";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Bmp;
                        break;
                    case "emf":
                        outfilepath = imgPath + ".emf";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Emf;
                        break;
                    case "gif":
                        outfilepath = imgPath + ".gif";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Gif;
                        break;
                    case "jpg":
                        outfilepath = imgPath + ".jpg";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Jpeg;
                        break;
                    case "png":
                        outfilepath = imgPath + ".png";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Png;
                        break;
                    case "tif":
                        outfilepath = imgPath + ".tif";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Tiff;
                        break;
                    case "wmf":
                        outfilepath = imgPath + ".wmf";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Wmf;
                        break;
                    default:
                        outfilepath = imgPath + ".jpg";
                        imOption.ImageType = Aspose.Cells.Drawing.ImageType.Jpeg;
                        break;
                }
                imOption.AllColumnsInOnePagePerSheet = true;            //是否以一页输出该sheet
                imOption.CheckWorkbookDefaultFont = true;           //检查默认字体是否可用
                imOption.Quality = 100;                         //图片质量
                imOption.OnlyArea = true;                   //只输出选中的范围
                // Sheets render at 100 DPI, whatever the value of Quality and unlike the 300 DPI
                // used for PDF pages.
                imOption.HorizontalResolution = 100;
                imOption.VerticalResolution = 100;
                imOption.OutputBlankPageWhenNothingToPrint = false; //如果没有需要输出的内容是否要输出空白页
                imOption.Transparent = false;                       //输出图片是否为透明

                // PageCount is the number of printed pages the sheet splits into. Each page
                // becomes a Bitmap, and a sheet with no pages produces no image file.
                SheetRender render = new SheetRender(worksheet, imOption);
                if (render.PageCount > 0)
                {
                    Bitmap[] bmpdata = new Bitmap[render.PageCount];
                    // The canvas is as wide as the widest page and as tall as all pages together.
                    // Pages of 800x1000 and 600x500 give an 800x1500 canvas, with the second page
                    // drawn at y = 1000.
                    int width = 0;
                    int height = 0;
                    for (int j = 0; j < render.PageCount; j++)
                    {
                        bmpdata[j] = render.ToImage(j);
                        height += bmpdata[j].Height;
                        width = width < bmpdata[j].Width ? bmpdata[j].Width : width;
                    }
                    Bitmap blankImage = new Bitmap(width, height);
                    Graphics graphics = Graphics.FromImage(blankImage);
                    // The canvas is filled white first, so narrower pages leave white rather than
                    // transparent space to their right.
                    graphics.FillRectangle(Brushes.White, new System.Drawing.Rectangle(0, 0, width, height));
                    // red is the running y offset: the sum of the heights of the pages already
                    // drawn.
                    double red = 0;
                    for (int j = 0; j < render.PageCount; j++)
                    {
                        if (j > 0)
                        {
                            red = red + bmpdata[j - 1].Height;
                        }
                        graphics.DrawImage(bmpdata[j], new System.Drawing.Point(0, (int)red));
                    }
                    graphics.Dispose();
                    // Save is given the format matching the extension in outfilepath. The ImageType set
                    // in imOption only affects the per-page images from ToImage.
                    ImageFormat saveFormat = ImageFormat.Png;
                    // Extensions with no case here, namely .png, .emf and .wmf, keep the Png
                    // default.
                    switch (Path.GetExtension(outfilepath))
                    {
                        case ".bmp":
                            saveFormat = ImageFormat.Bmp;
                            break;
                        case ".gif":
                            saveFormat = ImageFormat.Gif;
                            break;
                        case ".jpg":
                            saveFormat = ImageFormat.Jpeg;
                            break;
                        case ".tif":
                            saveFormat = ImageFormat.Tiff;
                            break;
                    }
                    blankImage.Save(outfilepath, saveFormat);
                    blankImage.Dispose();
                    for (int j = 0; j < bmpdata.Length; j++)
                    {
                        bmpdata[j].Dispose();
                    }
                    bmpdata = null;
                }

                pubMethod.memoryDispose(this);

                // There is no empty-iniPath check here, unlike in PDFCIMG.
                iniHelp.Write(iniPath, "outputfiles", "file_" + (nOutFileIndex++).ToString(), outfilepath, "");
                iniHelp.Write(iniPath, "progress", "progress", ((((i + 1) * (progEnd - progStart)) / pageList.Count) + progStart).ToString(), "");
            }
            intResult = 0;
        }
        #endregion

        #region 计算图片压缩后的质量

        /// <summary>
        /// Estimates the total JPEG size of the selected pages by rendering up to 20 sample pages
        /// to memory and scaling their average size by the page count. Quality serves as both the
        /// DPI and the JPEG quality. It writes two console lines: the estimate in bytes, rounded,
        /// and then in megabytes with two decimals.
        /// </summary>
        internal void GetCompressSize(DraneZo.Document pdfFile, string fileOutPath, string pageRange, string iniPath, string tempFname, string fileExt, string filePwd, string Quality, string Kind, int progStart = 0, int progEnd = 100)
        {
            int nquity = int.Parse(Quality);
            JpegDevice jpegDevice = new JpegDevice(new Resolution(nquity), nquity);
            int filecount = pdfFile.Pages.Count;
            List<int> pageList = Fpagenum.GetPage(pageRange.Replace(";", ","), filecount);

            if (pageList == null || pageList.Count < 1)
            {
                pageList = new List<int>();
                for (int p = 1; p <= filecount; p++)
                {
                    pageList.Add(p);
                }
            }

            long filesize = 0L;
            //取中间20页来计算压缩图片的大小
            int sumcount = 0;
            int beginindex = 0;
            int scale = 20;
            // Sampling starts mid-document only with at least 40 pages (count/20 >= 2). For
            // example, 100 pages give a beginindex of 50 - 10 = 40, sampling positions 40 to 59.
            // With fewer pages, sampling starts at position 0.
            if (pageList.Count / scale >= 2)
            {
                beginindex = (pageList.Count / 2) - (scale / 2);
            }
            for (int i = beginindex; i < pageList.Count; i++)
            {
                // A page that fails to render is skipped and not counted, so the loop runs past 20
                // positions until 20 pages succeed or the list ends.
                try
                {
                    int idx = pageList[i];
                    MemoryStream mStream = new MemoryStream();
                    jpegDevice.Process(pdfFile.Pages[idx], mStream);
                    filesize += mStream.Length;
                    sumcount++;
                }
                catch { }

                pubMethod.memoryDispose(this);
                if (scale == sumcount)
                {
                    break;
                }
            }

            if (sumcount > 0)
            {
                intResult = 0;
                // For example, 20 samples totalling 4000000 bytes over 100 pages give
                // 4000000/20*100 = 20000000 bytes, printed as 20000000 and 19.07.
                double final = (double)filesize / sumcount * pageList.Count;
                Console.WriteLine(Convert.ToDouble(final).ToString("0"));
                Console.WriteLine(Convert.ToDouble(final / 1024 / 1024).ToString("0.00"));
            }
            else
            {
                // No sample page rendered, so there is nothing to average.
                intResult = -1;
            }
        }

        #endregion

        #region 增加水印
        //单张水印
        internal void AddWatermarkToPdf(DraneZo.Page page, string strImgPath, string fileExt, int nQuality)
        {
            //防止文件锁定，增加尝试删除文件
            try
            {
                // Renders one page to <strImgPath>.<fileExt> at nQuality DPI, after deleting any
                // existing file of that name; a failed delete is ignored. TIFF and WMF both go
                // through a temporary BMP that System.Drawing converts before the BMP is deleted.
                File.Delete(strImgPath + "." + fileExt);
            }
            catch { }
            Resolution resolution = new Resolution(nQuality);
            BmpDevice bmpDevice = new BmpDevice(resolution);
            EmfDevice emfDevice = new EmfDevice(resolution);
            GifDevice gifDevice = new GifDevice(resolution);
            JpegDevice jpegDevice = new JpegDevice(resolution, 100);
            PngDevice pngDevice = new PngDevice(resolution);
            TiffDevice tiffDevice = new TiffDevice();

            switch (fileExt)
            {
                case "bmp":
                    bmpDevice.Process(page, strImgPath + ".bmp");
                    break;
                case "emf":
                    emfDevice.Process(page, strImgPath + ".emf");
                    break;
                case "gif":
                    gifDevice.Process(page, strImgPath + ".gif");
                    break;
                case "jpg":
                    jpegDevice.Process(page, strImgPath + ".jpg");
                    break;
                case "png":
                    pngDevice.Process(page, strImgPath + ".png");
                    break;
                case "tif":
                    bmpDevice.Process(page, strImgPath + ".bmp");
                    Bitmap bmp = new Bitmap(strImgPath + ".bmp");
                    bmp.Save(strImgPath + ".tif", ImageFormat.Tiff);
                    bmp.Dispose();
                    try
                    {
                        File.Delete(strImgPath + ".bmp");
                    }
                    catch { }
                    break;
                case "wmf":
                    bmpDevice.Process(page, strImgPath + ".bmp");
                    Bitmap bmp2 = new Bitmap(strImgPath + ".bmp");
                    bmp2.Save(strImgPath + ".wmf", ImageFormat.Wmf);
                    bmp2.Dispose();
                    try
                    {
                        File.Delete(strImgPath + ".bmp");
                    }
                    catch { }
                    break;
            }
        }

        //多张PDF转图片水印
        internal void AddWatermarkToImg(DraneZo.Document pdfFile, string strImgPath, string fileExt, int nQuality, int nPageIndex)
        {
            //防止文件锁定，增加尝试删除文件
            try
            {
                // Re-renders page nPageIndex of pdfFile over the existing image
                // <strImgPath>.<fileExt>, deleting the old file first. nPageIndex is 1-based;
                // PDFCIMG passes i, which is the wmPdfFile page holding the previous list entry.
                File.Delete(strImgPath + "." + fileExt);
            }
            catch { }
            // nQuality is a DPI: PDFCIMG passes Quality for Kind 3 and 300 otherwise, matching the
            // resolution of the first render.
            Resolution resolution = new Resolution(nQuality);
            BmpDevice bmpDevice = new BmpDevice(resolution);
            EmfDevice emfDevice = new EmfDevice(resolution);
            GifDevice gifDevice = new GifDevice(resolution);
            JpegDevice jpegDevice = new JpegDevice(resolution, 100);
            PngDevice pngDevice = new PngDevice(resolution);
            TiffDevice tiffDevice = new TiffDevice(resolution);

            switch (fileExt)
            {
                case "bmp":
                    bmpDevice.Process(pdfFile.Pages[nPageIndex], strImgPath + ".bmp");
                    break;
                case "emf":
                    emfDevice.Process(pdfFile.Pages[nPageIndex], strImgPath + ".emf");
                    break;
                case "gif":
                    gifDevice.Process(pdfFile.Pages[nPageIndex], strImgPath + ".gif");
                    break;
                case "jpg":
                    jpegDevice.Process(pdfFile.Pages[nPageIndex], strImgPath + ".jpg");
                    break;
                case "png":
                    pngDevice.Process(pdfFile.Pages[nPageIndex], strImgPath + ".png");
                    break;
                case "tif":
                    // Unlike AddWatermarkToPdf, TIFF here uses the TiffDevice page-span form, with
                    // one page passed as nPageIndex to nPageIndex.
                    tiffDevice.Process(pdfFile, nPageIndex, nPageIndex, strImgPath + ".tif");
                    break;
                case "wmf":
                    // WMF again goes through a temporary BMP that is re-saved with System.Drawing
                    // and then deleted, ignoring a failed delete.
                    bmpDevice.Process(pdfFile.Pages[nPageIndex], strImgPath + ".bmp");
                    Bitmap bmp2 = new Bitmap(strImgPath + ".bmp");
                    bmp2.Save(strImgPath + ".wmf", ImageFormat.Wmf);
                    bmp2.Dispose();
                    try
                    {
                        File.Delete(strImgPath + ".bmp");
                    }
                    catch { }
                    break;
            }
        }
        #endregion
    }
}
