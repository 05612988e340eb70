/*
 * Runs one PDF task per instance: the constructor picks a method by the task-type string, and that
 * method opens the source with the PDF library, builds or edits a document, and saves it under a
 * name that gets a random suffix on a clash. Progress, output paths, file counts and error text
 * are reported by writing keys into the task's INI file, except for the size estimate, which is
 * printed to standard output. The tasks cover merging PDFs and images, splitting, compressing,
 * removing passwords, extracting images, adding or deleting watermarks, rotating, encrypting,
 * keeping chosen pages and stamping page numbers. Failures are mostly caught per page or per file
 * and surfaced through the public intResult field, which is only ever set to -1. Text style
 * settings pass between calls through static fields on TextHandle.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Management;
using PubMethod;
using Common;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Optimization;


namespace PubOperate
{
    /// <summary>
    /// Every task runs inside the constructor, so once construction returns the caller has only
    /// intResult to read; all other members are protected or private. intResult stays at its
    /// default 0 unless a step assigns -1.
    /// </summary>
    public class OperPdf
    {
        //操作结果(-1=执行失败；0=执行成功)
        public int intResult;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="Quality">压缩质量之使用</param>
        /// <param name="Kind">压缩质量方式使用的参数</param>
        /// <param name="taskType">当前图片转换的任务类型</param>
        /// <param name="filesPath">多个文档的路径，各个文件以“|”分隔</param>
        /// <param name="fileOutPath">文档保存的路径</param>
        /// <param name="iniPath">当前任务的INI文件路径</param>
        /// <param name="pageRange"></param>
        /// <param name="tempFolder">临时Image文件所在的目录名称</param>
        /// <param name="fileExt">文件后缀名</param>
        /// <param name="szFolder">文件转为图片后的保存目录</param>
        public OperPdf(string Quality, string Kind, string taskType, string filesPath, string fileOutPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, string szFolder, string waterType, string waterCon, string strImgPos, string strImgRotate, string strImgScale, int progStart = 0, int progEnd = 100)
        {
            // Each recognized task string runs exactly one method, and an unknown string runs
            // none, leaving intResult at 0. Several arguments change meaning by task: for pdfmerge
            // waterType is the same-size flag and waterCon the output name, for pdfrotate waterCon
            // is the rotation list, for pdfencode the new password, for pdfgetimg the image filter
            // flag, and for pdfaddwatermark and pdfaddpagenumbers Quality is the transparency and
            // Kind the colon-separated text style.
            try
            {
                if (taskType == "pdfmerge")
                {
                    // An empty waterCon lets CPdfMerge name the output after the first listed file
                    // plus _merge; fileOutPath is the folder the merged file goes into.
                    CPdfMerge(filesPath, filePwd, pageRange, waterType, waterCon, fileOutPath, iniPath);
                }
                else if (taskType == "pdfsplit")
                {
                    // filesPath holds a single source path here; the parts are written into a new
                    // folder created under fileOutPath.
                    CSplit(filesPath, fileOutPath, iniPath, pageRange, tempFolder, fileExt, filePwd);
                }
                else if (taskType == "pdfcompress")
                {
                    // Compression goes through CCompressEx, which falls back to quality 60 and
                    // kind 1 when Quality or Kind is empty.
                    CCompressEx(Quality, Kind, filesPath, fileOutPath, iniPath, pageRange, filePwd);
                }
                else if (taskType == "pdfdecode")
                {
                    // The document is opened with filePwd and its selected pages are written to a
                    // new file.
                    CDecode(filesPath, fileOutPath, iniPath, pageRange, tempFolder, fileExt, filePwd);
                }
                else if (taskType == "pdfgetimg")
                {
                    // waterCon is the image filter flag here: any value other than "0" drops very
                    // small images, and an empty value is treated as "1".
                    CGetImg(filesPath, fileOutPath, iniPath, pageRange, tempFolder, fileExt, filePwd, waterCon);
                }
                else if (taskType == "getcompresssize")
                {
                    // This task writes no output file and no outputfiles entries; the estimated
                    // compressed size is printed to standard output.
                    GetCompressSizeForThread(filesPath, pageRange, filePwd, Quality, Kind);
                }
                else if (taskType == "pdfwatermark")
                {
                    // Font name and size come from TextHandle's static fields, so they hold
                    // whatever values were last stored there, for example by an earlier
                    // PdfAddWatermarkEx or PdfAddPageNumber call in the same process.
                    PdfAddWatermark(filesPath, fileOutPath, iniPath, pageRange, tempFolder, filePwd, waterType, waterCon, strImgPos, strImgRotate, Quality, strImgScale, TextHandle.m_strFontName, TextHandle.m_nFontSize.ToString());
                }
                else if (taskType == "pdfrotate")
                {
                    // waterCon carries the ';'-separated list of "pages:turn" entries that
                    // CPdfRotate applies.
                    CPdfRotate(filesPath, filePwd, pageRange, waterCon, fileOutPath, iniPath);
                }
                else if (taskType == "pdfencode")
                {
                    // waterCon carries the new password, used for both the user and the owner
                    // password.
                    CPdfEncode(filesPath, filePwd, pageRange, waterCon, fileOutPath, iniPath);
                }
                else if (taskType == "pdfdeletewatermark")
                {
                    // The selected pages are copied into a new document after watermark images are
                    // stripped from them.
                    CPdfDeleteWatermark(filesPath, filePwd, pageRange, fileOutPath, iniPath);
                }
                else if (taskType == "pdfremovepage")
                {
                    // pageRange lists the pages to keep; an empty range keeps every page.
                    CPdfDeletePage(filesPath, filePwd, pageRange, fileOutPath, iniPath);
                }
                else if (taskType == "pdfaddwatermark")
                {
                    // Quality is passed as the transparency and Kind as the text style string
                    // "color:font:size:bold:italic:underline".
                    PdfAddWatermarkEx(filesPath, fileOutPath, iniPath, pageRange, filePwd, waterType, waterCon, strImgPos,
                        strImgRotate, Quality, strImgScale, Kind);
                }
                else if (taskType == "pdfaddpagenumbers")
                {
                    // waterCon here is the first number to print and is parsed with int.Parse
                    // inside PdfAddPageNumber, so non-numeric text ends in that method's catch
                    // with intResult -1.
                    PdfAddPageNumber(filesPath, fileOutPath, iniPath, pageRange, filePwd, waterType, waterCon, strImgPos,
                        strImgRotate, Quality, strImgScale, Kind);
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that escape a task method reach this log, since most task
                // methods catch their own failures and set intResult themselves. The entry holds
                // the time, the message and the stack trace, written to errlog.txt in the
                // application's base folder.
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), string.Format("{0}：图片转pdf发生错误：{1}{2}",
                   DateTime.Now.ToString(), ex.Message, ex.StackTrace
                   ));
                intResult = -1;
            }
            // Runs on success and on failure alike, after the chosen task has finished.
            pubMethod.memoryDispose(this);
        }


        /// <summary>
        /// 按照首页规格调整PDF文档尾页的网格尺寸
        /// </summary>
        /// <param name="pdfFileN">要修改的PDF文档</param>
        protected void ResizePageSize(Document pdfFileN)
        {
            // Only the last page is ever changed, and only to match the first page's width; a
            // one-page document is left alone. Because CPdfMerge calls this after each appended
            // page when the same-size flag is "1", every new page is fitted to page 1 at the
            // moment it is the last one.
            if (pdfFileN == null || pdfFileN.Pages.Count < 1) { return; }

            // Page indexes in the library's collection start at 1, so Pages[1] is the first page
            // and Pages[Count] the last.
            double dFirstPageWidth = pdfFileN.Pages[1].Rect.Width;  //原始首页宽度
            if (pdfFileN.Pages.Count > 1)
            {
                //首页方向检测：竖向修改，横向保持原始
                Rotation objPageRotate = pdfFileN.Pages[1].Rotate;
                // A page turned 90 or 270 degrees shows its rectangle height as its width, so the
                // height stands in for the first page width.
                if (objPageRotate == Rotation.on90 || objPageRotate == Rotation.on270)
                {
                    dFirstPageWidth = pdfFileN.Pages[1].Rect.Height;  //原始首页宽度
                }

                // Width and height of the last page as stored, before any swap for rotation.
                double dLastPageWidth = pdfFileN.Pages[pdfFileN.Pages.Count].Rect.Width; //原始尾页或者修改后尾页的宽度
                double dLastPageHeight = pdfFileN.Pages[pdfFileN.Pages.Count].Rect.Height; //原始尾页或者修改后尾页的长度
                // These two keep the last page's unswapped size for the content placement in the
                // padding step below, because dLastPageWidth and dLastPageHeight may be swapped
                // next.
                double dLastPageNewWidth = dLastPageWidth;       //原始尾页的宽度
                double dLastPageNewHeight = dLastPageHeight;     //原始尾页的长度
                //尾页方向检测：竖向修改，横向取消原始宽度，改为默认算法
                objPageRotate = pdfFileN.Pages[pdfFileN.Pages.Count].Rotate;
                // For a turned last page the working width and height are swapped, so the
                // comparison below is made on displayed width.
                if (objPageRotate == Rotation.on90 || objPageRotate == Rotation.on270)
                {
                    dLastPageWidth = pdfFileN.Pages[pdfFileN.Pages.Count].Rect.Height; //原始尾页或者修改后尾页的宽度
                    dLastPageHeight = pdfFileN.Pages[pdfFileN.Pages.Count].Rect.Width; //原始尾页或者修改后尾页的长度
                }

                // Exact double comparison, so any difference triggers a resize. Example: first
                // page 612 wide and last page 500 wide takes the padding branch; first 600 and
                // last 800 takes the scaling branch.
                if (dFirstPageWidth != dLastPageWidth)                   //首页尺寸和尾页尺寸如果不相同则修改尾页尺寸
                {
                    // The editor works on pdfFileN in place; pageNumbers holds only the last
                    // page's 1-based index.
                    PdfFileEditor objPdfFileEditor = new PdfFileEditor();
                    int[] pageNumbers = { pdfFileN.Pages.Count };

                    // Wider first page: the last page is first resized to the first page's width
                    // while keeping its own height, and then its content is placed back at its
                    // original width with a left offset of half the difference.
                    if (dFirstPageWidth > dLastPageWidth)
                    {
                        //两者比较，取小的宽度为首页整体宽度，尾页补白至整体宽度
                        //利用宽度与首页相同让尾页缩放，缩放后原有的宽度不会改变
                        double dModelNowWidth = 0;
                        // For a turned last page the two PageResize arguments are swapped to match
                        // the swapped axes, and the width actually reached is read back from
                        // Rect.Height.
                        if (objPageRotate == Rotation.on90 || objPageRotate == Rotation.on270)
                        {
                            //竖向缩放
                            objPdfFileEditor.ResizeContents(pdfFileN, pageNumbers, PdfFileEditor.ContentsResizeParameters.PageResize(dLastPageHeight, dFirstPageWidth));
                            dModelNowWidth = pdfFileN.Pages[pdfFileN.Pages.Count].Rect.Height;
                        }
                        else
                        {
                            //横向缩放
                            objPdfFileEditor.ResizeContents(pdfFileN, pageNumbers, PdfFileEditor.ContentsResizeParameters.PageResize(dFirstPageWidth, dLastPageHeight));
                            dModelNowWidth = pdfFileN.Pages[pdfFileN.Pages.Count].Rect.Width;
                        }

                        // The padding step runs only if the page really reached the target width;
                        // otherwise the page keeps just the first resize.
                        if (dModelNowWidth == dFirstPageWidth)
                        {     //仅当调整宽度正确时才调整宽度
                            //将尾页的中心水平方向平移，把调整小后页面放到新的位置
                            double dWidthDiff = (dFirstPageWidth - dLastPageWidth) / 2.0;
                            if (objPageRotate == Rotation.on90 || objPageRotate == Rotation.on270)
                            {
                                //横向修改，高度取决于原始尾页宽度
                                PdfFileEditor.ContentsResizeParameters objParameters = new PdfFileEditor.ContentsResizeParameters(null, PdfFileEditor.ContentsResizeValue.Units(dLastPageNewWidth), null, PdfFileEditor.ContentsResizeValue.Units(dWidthDiff), PdfFileEditor.ContentsResizeValue.Units(dLastPageNewHeight), null);
                                objPdfFileEditor.ResizeContents(pdfFileN, pageNumbers, objParameters);
                            }
                            else
                            {
                                //竖向修改，宽度取决于原始尾页宽度
                                PdfFileEditor.ContentsResizeParameters objParameters = new PdfFileEditor.ContentsResizeParameters(PdfFileEditor.ContentsResizeValue.Units(dWidthDiff), PdfFileEditor.ContentsResizeValue.Units(dLastPageNewWidth), null, null, PdfFileEditor.ContentsResizeValue.Units(dLastPageNewHeight), null);
                                objPdfFileEditor.ResizeContents(pdfFileN, pageNumbers, objParameters);
                            }
                        }
                    }
                    else
                    {
                        //两者比较，取大的宽度为首页整体宽度，尾页缩放至整体宽度      
                        dLastPageHeight = dLastPageHeight * dFirstPageWidth / dLastPageWidth;

                        // Narrower first page: the last page shrinks to the first page's width
                        // with its height scaled by the same ratio, keeping its aspect ratio.
                        // Example: first width 600 and a last page of 800 by 1000 give 600 by 750.
                        if (objPageRotate == Rotation.on90 || objPageRotate == Rotation.on270)
                        {
                            //竖向修改
                            objPdfFileEditor.ResizeContents(pdfFileN, pageNumbers, PdfFileEditor.ContentsResizeParameters.PageResize(dLastPageHeight, dFirstPageWidth));
                        }
                        else
                        {
                            //横向修改
                            objPdfFileEditor.ResizeContents(pdfFileN, pageNumbers, PdfFileEditor.ContentsResizeParameters.PageResize(dFirstPageWidth, dLastPageHeight));
                        }
                    }
                }
            }
        }


        ///<summary>
        /// 将多个文件合并为一个PDF文件方法
        ///</summary>
        ///<param name="strFilesPath">多个文件的路径，以“|”分隔开</param>
        ///<param name="pageRange">各个文件的页数范围，以“|”分隔开</param>
        ///<param name="strOutFileName">合并输出文件名称，如果为空则采取首个文件名称加上合并字样的方式</param>
        ///<param name="strOutFilePath">输出文件名称的路径</param>
        protected void CPdfMerge(string strFilesPath, string strFilesPwd, string strFilesPageRange, string strPageSizeSame, string strOutFileName, string strOutFilePath, string strIniPath, int progStart = 0, int progEnd = 100)
        {
            // Merges PDFs and image files, in list order, into one new document. A null or empty
            // path list returns at once without changing intResult.
            if (string.IsNullOrEmpty(strFilesPath)) { return; }
            if (string.IsNullOrEmpty(strFilesPageRange))
            {
                strFilesPageRange = string.Empty;
            }
            if (string.IsNullOrEmpty(strFilesPwd))
            {
                strFilesPwd = string.Empty;
            }
            // Same-size flag "1" turns on ResizePageSize after every appended page; an empty value
            // becomes "0", which leaves page sizes as they are.
            if (string.IsNullOrEmpty(strPageSizeSame))
            {
                strPageSizeSame = "0";
            }

            // All three lists are split on '|', and an empty range or password string splits into
            // a single empty entry.
            string[] arrFilesPath = strFilesPath.Split('|');
            string[] arrFilesPageRange = strFilesPageRange.Split('|');
            string[] arrFilesPwd = strFilesPwd.Split('|');

            // A range list or password list, when given, must have exactly one '|' entry per file.
            // Example: "a.pdf|b.jpg" with range "1-3" gives 2 paths against 1 range, so the merge
            // stops with -1 before opening anything; "1-3|" would pass and give b.jpg an empty
            // range.
            if (arrFilesPath.Length == 0 || (!string.IsNullOrEmpty(strFilesPageRange) && arrFilesPath.Length != arrFilesPageRange.Length) || (!string.IsNullOrEmpty(strFilesPwd) && arrFilesPath.Length != arrFilesPwd.Length))
            {
                intResult = -1;
                return;
            }

            //合并文件
            Document pdfFile = null;
            try
            {
                // The merged document starts empty; pages from every source are appended to it.
                pdfFile = new Document();

                for (int i = 0; i < arrFilesPath.Length; i++)
                {
                    Document subFileDoc = null;
                    string sFileName = string.Empty;
                    string strPath = arrFilesPath[i];
                    // Indexes past the end of the password or range arrays read as empty strings,
                    // meaning no password and a range that falls back to all pages.
                    string strSubpwd = arrFilesPwd.Length > i ? arrFilesPwd[i] : "";
                    string arrPagerange = arrFilesPageRange.Length > i ? arrFilesPageRange[i] : "";
                    int intTotalPage = 0;

                    try
                    {
                        sFileName = Path.GetFileNameWithoutExtension(strPath);
                        // The output name is taken from the first path processed, before its
                        // existence check, so a missing first file still names the merged result.
                        if (string.IsNullOrEmpty(strOutFileName))
                        {
                            strOutFileName = sFileName + "_merge";
                        }
                        // A missing file is noted under error/message and skipped, and the merge
                        // continues with the remaining files.
                        if (!File.Exists(strPath))
                        {
                            iniHelp.Write(strIniPath, "error", "message", sFileName + " file does not exist", "");
                            // continue still runs the finally block below, so progress advances
                            // for skipped files as well.
                            continue;
                        }
                        // Only the .pdf extension, compared case-insensitively, is opened as a
                        // PDF; every other extension is loaded as an image.
                        if (Path.GetExtension(strPath).ToLower() == ".pdf")
                        {
                            subFileDoc = new Document(strPath, strSubpwd);
                            intTotalPage = subFileDoc.Pages.Count;
                            // A PDF with no pages contributes nothing and is skipped.
                            if (intTotalPage == 0)
                            {
                                continue;
                            }

                            List<int> pagelist = Fpagenum.GetPage(arrPagerange, intTotalPage);
                            // When GetPage yields no pages for this file's range, every page of
                            // the file is taken, numbered 1 to intTotalPage.
                            if (pagelist == null || pagelist.Count < 1)
                            {
                                pagelist = new List<int>();
                                for (int j = 1; j <= intTotalPage; j++)
                                {
                                    pagelist.Add(j);
                                }
                            }
                            for (int j = 0; j < pagelist.Count; j++)
                            {
                                try
                                {
                                    // Pages are appended in the order of the page list; a bad page
                                    // number or any failure while adding drops that page without
                                    // notice.
                                    pdfFile.Pages.Add(subFileDoc.Pages[pagelist[j]]);
                                    // Resizing after each single append means only the page just
                                    // added is compared with page 1.
                                    if ("1" == strPageSizeSame)
                                    {
                                        //尺寸相同时才调用
                                        ResizePageSize(pdfFile);
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                        else //图片格式转换
                        {
                            // Image path: each frame of a multi-frame image becomes its own PDF
                            // page.
                            System.Drawing.Image image = System.Drawing.Image.FromFile(strPath);
                            // Frames are counted along the first frame dimension the image
                            // reports; a single-frame image gives one page.
                            FrameDimension pageDimension = new FrameDimension((Guid)image.FrameDimensionsList.GetValue(0));
                            int intGetFrameCount = image.GetFrameCount(pageDimension);

                            for (int ii = 0; ii < intGetFrameCount; ii++)
                            {
                                image.SelectActiveFrame(pageDimension, ii);
                                // The page is added before its stamp is built, so a frame for
                                // which no stamp can be made still leaves an empty page.
                                Page objPage = pdfFile.Pages.Add();
                                if (objPage != null)
                                {
                                    // new Bitmap(image) copies the frame currently selected by
                                    // SelectActiveFrame.
                                    Bitmap newImage = new Bitmap(image);
                                    if (newImage != null)
                                    {
                                        MemoryStream streamJpeg = null;
                                        ImageStamp objStamp = null;
                                        try
                                        {
                                            //采用中间转换方式
                                            using (Bitmap imageTemp = new Bitmap(newImage.Width, newImage.Height, PixelFormat.Format24bppRgb))
                                            {
                                                // The frame is redrawn into a 24-bit RGB bitmap at
                                                // the same resolution and encoded as JPEG into
                                                // memory, which removes any alpha channel or palette
                                                // before the data becomes a stamp.
                                                imageTemp.SetResolution(newImage.HorizontalResolution, newImage.VerticalResolution);
                                                using (Graphics g = Graphics.FromImage(imageTemp))
                                                {
                                                    streamJpeg = new MemoryStream();
                                                    g.SmoothingMode = SmoothingMode.HighQuality;
                                                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                                                    g.DrawImage(newImage, new System.Drawing.Rectangle(0, 0, imageTemp.Width, imageTemp.Height), 0, 0, newImage.Width, newImage.Height, GraphicsUnit.Pixel);
                                                    imageTemp.Save(streamJpeg, ImageFormat.Jpeg);
                                                    objStamp = new ImageStamp(streamJpeg);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // If the redraw or encode throws, the stamp is built
                                            // from the source file path instead.
                                            objStamp = new ImageStamp(strPath);
                                        }
                                        finally
                                        {
                                            //Addition of image
                                            if (objStamp != null)
                                            {
                                                // The stamp fills the page exactly: background, zero
                                                // indents, full opacity, zero margins and a page
                                                // size equal to the frame's pixel width and height,
                                                // so one pixel maps to one page unit.
                                                objStamp.Background = true;
                                                objStamp.XIndent = 0;
                                                objStamp.YIndent = 0;
                                                objStamp.Width = newImage.Width;
                                                objStamp.Height = newImage.Height;
                                                objStamp.Opacity = 1;
                                                objPage.PageInfo.Margin.Bottom = 0;
                                                objPage.PageInfo.Margin.Top = 0;
                                                objPage.PageInfo.Margin.Left = 0;
                                                objPage.PageInfo.Margin.Right = 0;
                                                objPage.SetPageSize(newImage.Width, newImage.Height);
                                                objPage.AddStamp(objStamp);
                                                objPage.FreeMemory();
                                            }
                                            // Runs even when no stamp was made, so the new page is
                                            // still fitted to page 1 when the flag is "1".
                                            if ("1" == strPageSizeSame)
                                            {
                                                //尺寸相同时才调用
                                                ResizePageSize(pdfFile);
                                            }
                                            if (newImage != null)
                                            {
                                                newImage.Dispose();
                                            }
                                            // The JPEG stream is closed only after AddStamp has
                                            // been called with the stamp built from it.
                                            if (streamJpeg != null)
                                            {
                                                streamJpeg.Close();
                                                streamJpeg.Dispose();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // A failure while opening or reading this file writes a numbered key
                        // message_i, so several failing files each keep their own entry.
                        iniHelp.Write(strIniPath, "error", "message_" + i.ToString(), sFileName + " file could not be opened", "");
                    }
                    finally
                    {
                        // Progress after each file is (i + 1) / count * (progEnd - 1) + progStart
                        // in float. Example with 4 files and defaults: 24.75, 49.5, 74.25 and 99,
                        // and the write after saving sets 100.
                        pubMethod.memoryDispose(this);
                        //进度输出
                        iniHelp.Write(strIniPath, "progress", "progress", ((i + 1f) / arrFilesPath.Length * (progEnd - 1) + progStart).ToString(), "");
                    }
                }
                // A merge that added no page at all, for example because every file was missing or
                // unreadable, saves nothing and reports -1.
                if (pdfFile.Pages.Count > 0)
                {
                    strOutFileName = pubMethod.ReplaceFileNameStr(strOutFileName);
                    string sOutMergeFileName = Path.Combine(strOutFilePath, strOutFileName + ".pdf");
                    // If the name is taken, one random suffix from 1000 to 9998 is added, since
                    // Random.Next excludes its upper bound; the suffixed name is used without a
                    // second check.
                    if (File.Exists(sOutMergeFileName))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        sOutMergeFileName = Path.Combine(strOutFilePath, strOutFileName + "_" + RandKey.ToString() + ".pdf");
                    }
                    pdfFile.Save(sOutMergeFileName);
                    // Results are reported in the outputfiles section: file_0 holds the merged
                    // path and filecount is 1.
                    iniHelp.Write(strIniPath, "outputfiles", "file_0", sOutMergeFileName, "");
                    iniHelp.Write(strIniPath, "outputfiles", "filecount", "1", "");
                    iniHelp.Write(strIniPath, "progress", "progress", progEnd.ToString(), "");
                }
                else
                {
                    intResult = -1;
                }
            }
            catch
            {
                intResult = -1;
            }
            finally
            {
                // The merged document is released on every path, including the early failure ones
                // inside the try.
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
            }
        }


        ///<summary>
        /// PDF文件拆分
        ///</summary>
        ///<param name="filesPath">要拆分的文件路径</param>
        ///<param name="outPath">输出文件路径</param>
        ///<param name="iniPath">配置文件路径</param>
        ///<param name="pageRange">拆分方式（everyPage、oddPage、evenPage、specifyInterval:间隔:页码范围 或以分号分隔的页码范围）</param>
        protected void CSplit(string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, int progStart = 0, int progEnd = 100)
        {
            // Splits one PDF into several files inside a newly created folder, choosing pages by
            // the mode in pageRange. Each part is written by PDFSplit_File, or by
            // PDFSplit_SingleFile when there is exactly one explicit range, and the INI gets a
            // file_N entry per part plus filecount.
            Document pdfFile = null;
            //PDF文件解析
            try
            {
                // A missing file is reported before any folder is created.
                if (!File.Exists(filesPath))
                {
                    iniHelp.Write(iniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }

                pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
            }
            catch
            {
                iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
                intResult = -1;
                return;
            }

            int PageCount = pdfFile.Pages.Count;
            // A document with no pages is rejected before any folder is created.
            if (PageCount == 0)
            {
                iniHelp.Write(iniPath, "error", "message", "Invalid file", "");
                intResult = -1;
                return;
            }

            #region 确定拆分后的保存文件夹
            string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
            string outFileDir = string.Empty;
            // The folder name depends on the build region. One form is "<title>_split", the other
            // adds the task name and product name from GlobsytaFenble. SubFilePathStr receives 230
            // as its limit argument.
            if (GlobsytaFenble.bIsOverseas)
            {
                outFileDir = pubMethod.SubFilePathStr(outPath, sFileTitle + "_split", 0, 230);
            }
            else
            {
                outFileDir = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + GlobsytaFenble.strTaskName.ToUpper() + "_" + GlobsytaFenble.strProductName, 0, 230);
            }
            // If the folder already exists a random suffix is added: with bIsOverseas it goes
            // between the title and _split, otherwise after the product name. The suffixed folder
            // is not checked again, and CreateDirectory on an existing folder returns without
            // error.
            if (Directory.Exists(outFileDir))
            {
                Random ran = new Random();
                int RandKey = ran.Next(1000, 9999);
                if (GlobsytaFenble.bIsOverseas)
                {
                    outFileDir = pubMethod.SubFilePathStr(outPath, sFileTitle, 0, 230);
                    outFileDir = outFileDir + "_" + RandKey.ToString() + "_split";
                }
                else
                {
                    outFileDir = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + GlobsytaFenble.strTaskName.ToUpper() + "_" + GlobsytaFenble.strProductName, 0, 230);
                    outFileDir = outFileDir + "_" + RandKey.ToString();
                }
            }
            if (!Directory.Exists(outFileDir))
            {
                Directory.CreateDirectory(outFileDir);
            }
            // From here on outPath is the new folder, not the folder that was passed in.
            outPath = outFileDir;
            #endregion

            // A null or empty pageRange also means one file per page.
            if (string.IsNullOrEmpty(pageRange) || pageRange == "everyPage")
            {
                //每页拆分为一个文件
                int intFileIndex = 0;
                // Progress per page uses integer math, nPage * (progEnd - progStart) / PageCount +
                // progStart, and is written before that page's file is saved; 3 pages give 33, 66
                // and 100.
                for (int nPage = 1; nPage <= PageCount; nPage++)
                {
                    List<int> pagelist = new List<int> { nPage };
                    // Each file is named after its page number, such as title_3_split.pdf for page
                    // 3; on a clash the random number goes between the title and the page number.
                    string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + nPage.ToString() + "_split.pdf", 1, 250);
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + RandKey.ToString() + "_" + nPage.ToString() + "_split.pdf", 1, 250);
                    }
                    //进度输出
                    iniHelp.Write(iniPath, "progress", "progress", (nPage * (progEnd - progStart) / PageCount + progStart).ToString(), "");
                    PDFSplit_File(pdfFile, pagelist, outFilePath);
                    iniHelp.Write(iniPath, "outputfiles", "file_" + intFileIndex.ToString(), outFilePath, "");
                    intFileIndex++;
                }
                // Every page produces one file, so filecount is the page count.
                iniHelp.Write(iniPath, "outputfiles", "filecount", PageCount.ToString(), "");
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
            }
            else if (pageRange == "oddPage")
            {
                //奇数页拆分
                int intFileCount = 0;
                // Pages 1, 3, 5 and so on; a 5-page file gives three files, for pages 1, 3 and 5,
                // with progress 20, 60 and 100.
                for (int nPage = 1; nPage <= PageCount; nPage += 2)
                {
                    List<int> pagelist = new List<int> { nPage };
                    string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + nPage.ToString() + "_split.pdf", 1, 250);
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + RandKey.ToString() + "_" + nPage.ToString() + "_split.pdf", 1, 250);
                    }
                    //进度输出
                    iniHelp.Write(iniPath, "progress", "progress", (nPage * (progEnd - progStart) / PageCount + progStart).ToString(), "");
                    PDFSplit_File(pdfFile, pagelist, outFilePath);
                    iniHelp.Write(iniPath, "outputfiles", "file_" + intFileCount.ToString(), outFilePath, "");
                    intFileCount++;
                }
                iniHelp.Write(iniPath, "outputfiles", "filecount", intFileCount.ToString(), "");
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
            }
            else if (pageRange == "evenPage" && PageCount > 1)
            {
                //偶数页拆分
                int intFileCount = 0;
                // Pages 2, 4, 6 and so on. With a one-page document the evenPage test fails and
                // the string reaches the last branch instead, where it is handed to GetPage as a
                // range.
                for (int nPage = 2; nPage <= PageCount; nPage += 2)
                {
                    List<int> pagelist = new List<int> { nPage };
                    string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + nPage.ToString() + "_split.pdf", 1, 250);
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + RandKey.ToString() + "_" + nPage.ToString() + "_split.pdf", 1, 250);
                    }
                    //进度输出
                    iniHelp.Write(iniPath, "progress", "progress", (nPage * (progEnd - progStart) / PageCount + progStart).ToString(), "");
                    PDFSplit_File(pdfFile, pagelist, outFilePath);
                    iniHelp.Write(iniPath, "outputfiles", "file_" + intFileCount.ToString(), outFilePath, "");
                    intFileCount++;
                }
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", intFileCount.ToString(), "");
            }
            else if (pageRange.StartsWith("specifyInterval:"))
            {
                //按固定页数间隔拆分
                string strSplitMode;
                int nSplitPageNum;
                string strSplitPage;
                // "specifyInterval:N" splits the whole document every N pages;
                // "specifyInterval:N:range" first picks pages by the range and then splits that
                // list every N entries.
                AnalyzeSplitStr(pageRange, ':', out strSplitMode, out nSplitPageNum, out strSplitPage);
                int intFileCount = 0;
                if (!string.IsNullOrEmpty(strSplitPage))
                {
                    List<int> lsPage = Fpagenum.GetPage(strSplitPage, PageCount);
                    if (lsPage != null && lsPage.Count > 0)
                    {
                        // Chunks index into the selected list, and each file name uses nEnd, the
                        // chunk's end position in the list rather than a page number. Example: if
                        // lsPage holds seven pages and N is 3, chunks of 3, 3 and 1 entries are
                        // named _3, _6 and _7. Progress uses nStart, so the first chunk reports
                        // progStart.
                        for (int nStart = 0; nStart < lsPage.Count; nStart += nSplitPageNum)
                        {
                            int nEnd = Math.Min(nStart + nSplitPageNum, lsPage.Count);
                            List<int> pagelist = new List<int>();
                            for (int k = nStart; k < nEnd; k++)
                            {
                                pagelist.Add(lsPage[k]);
                            }
                            string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + nEnd.ToString() + "_split.pdf", 1, 250);
                            if (File.Exists(outFilePath))
                            {
                                Random ran = new Random();
                                int RandKey = ran.Next(1000, 9999);
                                outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + RandKey.ToString() + "_" + nEnd.ToString() + "_split.pdf", 1, 250);
                            }
                            //进度输出
                            iniHelp.Write(iniPath, "progress", "progress", (nStart * (progEnd - progStart) / lsPage.Count + progStart).ToString(), "");
                            PDFSplit_File(pdfFile, pagelist, outFilePath);
                            iniHelp.Write(iniPath, "outputfiles", "file_" + intFileCount.ToString(), outFilePath, "");
                            intFileCount++;
                        }
                    }
                }
                else
                {
                    // Without a range, chunks run over page numbers directly. Example: 5 pages
                    // with N 2 give [1,2], [3,4] and [5], named _2, _4 and _5, with progress 20,
                    // 60 and 100 written before each.
                    for (int nStart = 1; nStart <= PageCount; nStart += nSplitPageNum)
                    {
                        int nEnd = Math.Min(nStart + nSplitPageNum - 1, PageCount);
                        List<int> pagelist = new List<int>();
                        for (int k = nStart; k <= nEnd; k++)
                        {
                            pagelist.Add(k);
                        }
                        string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + nEnd.ToString() + "_split.pdf", 1, 250);
                        if (File.Exists(outFilePath))
                        {
                            Random ran = new Random();
                            int RandKey = ran.Next(1000, 9999);
                            outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + RandKey.ToString() + "_" + nEnd.ToString() + "_split.pdf", 1, 250);
                        }
                        //进度输出
                        iniHelp.Write(iniPath, "progress", "progress", (nStart * (progEnd - progStart) / PageCount + progStart).ToString(), "");
                        PDFSplit_File(pdfFile, pagelist, outFilePath);
                        iniHelp.Write(iniPath, "outputfiles", "file_" + intFileCount.ToString(), outFilePath, "");
                        intFileCount++;
                    }
                }
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", intFileCount.ToString(), "");
            }
            else
            {
                //按指定页码范围拆分，各个范围以分号分隔
                int intFileCount = 0;
                // Any other string is a ';'-separated list of ranges with one output file per
                // range that yields pages, named by the range's zero-based position i. A range
                // that yields no pages writes nothing and does not advance intFileCount, so file_N
                // keys stay consecutive while names keep i.
                string[] arrPageRange = pageRange.Split(';');
                for (int i = 0; i < arrPageRange.Length; i++)
                {
                    List<int> pagelist = Fpagenum.GetPage(arrPageRange[i], PageCount);
                    if (pagelist != null && pagelist.Count > 0)
                    {
                        string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + i.ToString() + "_split.pdf", 1, 250);
                        if (File.Exists(outFilePath))
                        {
                            Random ran = new Random();
                            int RandKey = ran.Next(1000, 9999);
                            outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + RandKey.ToString() + "_" + i.ToString() + "_split.pdf", 1, 250);
                        }
                        // With exactly one range, progress is reported per page inside
                        // PDFSplit_SingleFile; with several, it is reported per range below.
                        if (arrPageRange.Length == 1)
                        {
                            PDFSplit_SingleFile(pdfFile, pagelist, outFilePath, iniPath, progStart, progEnd);
                        }
                        else
                        {
                            PDFSplit_File(pdfFile, pagelist, outFilePath);
                        }
                        iniHelp.Write(iniPath, "outputfiles", "file_" + intFileCount.ToString(), outFilePath, "");
                        intFileCount++;
                    }
                    // Per-range progress is (i + 1) / count * (progEnd - progStart) + progStart in
                    // float; 4 ranges give 25, 50, 75 and 100.
                    if (arrPageRange.Length > 1)
                    {
                        //进度输出
                        iniHelp.Write(iniPath, "progress", "progress", (((float)(i + 1)) / arrPageRange.Length * (progEnd - progStart) + progStart).ToString(), "");
                    }
                }
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", intFileCount.ToString(), "");
            }
            // Reached only after a mode branch finishes; the source document is released here.
            pdfFile.FreeMemory();
            pdfFile.Dispose();
        }


        /// <summary>
        ///获取拆分属性信息（特指站长方式导致格式为specifyInterval:1:3这种形式的参数）
        /// </summary>
        /// <param name="strPageRange">拆分属性</param>
        /// <param name="cSeparator">分隔符</param>
        /// <param name="strSplitMode">拆分方式</param>
        /// <param name="nSplitPageNum">拆分页数</param>
        /// <param name="strSplitPage">拆分范围</param>
        private void AnalyzeSplitStr(string strPageRange, char cSeparator, out string strSplitMode, out int nSplitPageNum, out string strSplitPage)
        {
            // Missing fields keep these defaults: empty mode, step 1 and empty range. Example:
            // "specifyInterval:0:1-5" gives mode specifyInterval, step 1 because 0 is below 1, and
            // range 1-5; "specifyInterval:x" gives step 1 and no range. Fields after the third are
            // ignored.
            strSplitMode = string.Empty;
            nSplitPageNum = 1;
            strSplitPage = string.Empty;

            if (string.IsNullOrEmpty(strPageRange)) { return; }

            string[] arrSplitInfo = strPageRange.Split(cSeparator);

            for (int i = 0; i < arrSplitInfo.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        strSplitMode = arrSplitInfo[i];
                        break;
                    case 1:
                        // TryParse writes 0 on failure, so the reset to 1 covers both bad text and
                        // values below 1 and keeps the chunk loops in CSplit from stepping by
                        // zero.
                        if (!int.TryParse(arrSplitInfo[i], out nSplitPageNum) || nSplitPageNum < 1)
                        {
                            nSplitPageNum = 1;
                        }
                        break;
                    case 2:
                        strSplitPage = arrSplitInfo[i];
                        break;
                }
            }
        }


        // PDF文件拆分函数
        private void PDFSplit_File(Document pdfFile, List<int> pageList, string fileOutPath)
        {

            // Copies the listed pages of the open source into a new document and saves it. A page
            // that throws, such as a number outside 1 to Count, is skipped without notice, so a
            // file can hold fewer pages than listed, or none.
            Document pdfDoc = new Document();
            for (int i = 0; i < pageList.Count; i++)
            {
                try
                {
                    Page objPage = pdfFile.Pages[pageList[i]];
                    if (objPage == null) { continue; }
                    pdfDoc.Pages.Add(objPage);
                }
                catch
                {

                }
            }
            // Saving happens even when no page was copied; the new document is then released,
            // while the source stays open for the caller's next part.
            pdfDoc.Save(fileOutPath);
            pdfDoc.FreeMemory();
            pdfDoc.Dispose();
        }

        // PDF文件拆分函数
        private void PDFSplit_SingleFile(Document pdfFile, List<int> pageList, string fileOutPath, string iniPath, int progStart = 0, int progEnd = 100)
        {
            // Same copy as PDFSplit_File plus a progress write after each page, whether or not
            // that page was added: (i + 1) / count * (progEnd - progStart) + progStart in float,
            // so 4 pages give 25, 50, 75 and 100.
            Document pdfDoc = new Document();
            for (int i = 0; i < pageList.Count; i++)
            {
                try
                {
                    Page objPage = pdfFile.Pages[pageList[i]];
                    if (objPage == null) { continue; }
                    pdfDoc.Pages.Add(objPage);
                }
                catch
                {

                }
                //进度输出
                iniHelp.Write(iniPath, "progress", "progress", (((float)(i + 1)) / pageList.Count * (progEnd - progStart) + progStart).ToString(), "");
            }
            pdfDoc.Save(fileOutPath);
            pdfDoc.FreeMemory();
            pdfDoc.Dispose();
        }


        ///<summary>
        /// PDF文件压缩
        ///</summary>
        ///<param name="Quality">压缩质量之参数</param>
        ///<param name="Kind">压缩质量的方式参数</param>
        ///<param name="filesPath">要压缩的文件路径</param>
        ///<param name="outPath">输出文件路径</param>
        ///<param name="pagenumber">要转换的页码数</param>
        ///<param name="iniPath">配置文件路径</param>
        protected void CCompressEx(string Quality, string Kind, string filesPath, string outPath, string iniPath, string pageRange, string filePwd)
        {
            // Compresses the selected pages into title_compress.pdf and never keeps a result
            // larger than the source; if compression makes the file bigger the source is copied
            // instead. The selected pages are added to two documents so that when the first
            // compression attempt throws, the untouched second set can be compressed with the last
            // flag set to false.
            Document pdfTmp = null;
            Document pdfNew = null;
            Document pdfFile = null;
            try
            {
                //输出文件和文件名称处理
                string sFileTitle = PubMethod.pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                string outFilePath = Path.Combine(outPath, sFileTitle + "_compress.pdf");
                // On a clash a random suffix from 1000 to 9998 goes between the title and
                // _compress.
                if (File.Exists(outFilePath))
                {
                    Random ran = new Random();
                    int RandKey = ran.Next(1000, 9999);
                    outFilePath = Path.Combine(outPath, sFileTitle + "_" + RandKey.ToString() + "_compress.pdf");
                }
                // The size is read before the existence check below; a size of 0 is handled by
                // copying the source as is and returning without any outputfiles entries.
                long lngOldSize = pubMethod.GetFileSize(filesPath);
                if (lngOldSize == 0)
                {
                    File.Copy(filesPath, outFilePath);
                    return;
                }
                //PDF文件解析
                try
                {
                    if (!File.Exists(filesPath))
                    {
                        iniHelp.Write(iniPath, "error", "message", "The file does not exist", "");
                        intResult = -1;
                        return;
                    }

                    pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
                }
                catch
                {
                    iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }


                pdfNew = new Document();
                pdfTmp = new Document();
                int PageCount = pdfFile.Pages.Count;
                // An empty range, or one GetPage cannot turn into pages, means all pages.
                List<int> pagelist = string.IsNullOrEmpty(pageRange) ? null : Fpagenum.GetPage(pageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }
                // The same Page object is added to both documents. Progress runs from 0 to 70 as
                // (i + 1) * 70 / count, so 4 pages give 17, 35, 52 and 70; a page that fails to
                // copy skips its progress write.
                for (int i = 0; i < pagelist.Count; i++)
                {
                    try
                    {
                        int intIndex = pagelist[i];
                        Page subPage = pdfFile.Pages[intIndex];
                        pdfNew.Pages.Add(subPage);
                        pdfTmp.Pages.Add(subPage);
                    }
                    catch
                    {
                        continue;
                    }
                    //进度输出
                    iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * 70 / pagelist.Count)).ToString(), "");
                    pubMethod.memoryDispose(this);
                }

                // If no page could be copied the source is copied as the result; this return skips
                // the INI output, while the finally still releases pdfNew and pdfFile.
                if (pdfNew.Pages.Count == 0)
                {
                    File.Copy(filesPath, outFilePath);
                    return;
                }

                // Quality 60 and kind 1 are used when not given; int.Parse throws on non-numeric
                // text, which ends in the outer catch with -1.
                if (string.IsNullOrEmpty(Quality))
                {
                    Quality = Convert.ToString(60);
                }

                if (string.IsNullOrEmpty(Kind))
                {
                    Kind = Convert.ToString(1);
                }
                int nQuality = int.Parse(Quality);
                // Kind is cast directly to CompressType without a range check.
                PubOperate.CompressType nCompressType = (PubOperate.CompressType)int.Parse(Kind);
                try
                {
                    // First attempt uses 72 and true; on any exception the untouched copy in
                    // pdfTmp is compressed with false instead, pdfNew is released, and pdfTmp
                    // takes its place.
                    pdfCompress.PdfCompressByAspose(pdfNew, nCompressType, nQuality, 72, true, "");
                }
                catch
                {
                    pdfCompress.PdfCompressByAspose(pdfTmp, nCompressType, nQuality, 72, false, "");
                    pdfNew.FreeMemory();
                    pdfNew.Dispose();
                    pdfNew = null;
                    pdfNew = pdfTmp;
                }
                //读取到流中并计算流的长度
                try
                {
                    // The compressed result is saved to memory only to compare its length with the
                    // source size. Example: a 800 KB source that compresses to 900 KB is copied as
                    // is, while one that compresses to 500 KB is saved compressed.
                    MemoryStream streamNew = new MemoryStream();
                    pdfNew.Save(streamNew, SaveFormat.Pdf);
                    if (streamNew.Length > lngOldSize)
                    {
                        File.Copy(filesPath, outFilePath);
                    }
                    else
                    {
                        pdfNew.Save(outFilePath);
                    }
                    streamNew.Close();
                }
                catch
                {
                    // If measuring fails the compressed document is saved without the size check.
                    pdfNew.Save(outFilePath);
                }


                iniHelp.Write(iniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
            }
            catch
            {
                intResult = -1;
            }
            finally
            {
                // Errors while releasing are swallowed so they cannot replace the outcome already
                // reached.
                try
                {
                    if (pdfNew != null)
                    {
                        pdfNew.FreeMemory();
                        pdfNew.Dispose();
                    }
                    if (pdfFile != null)
                    {
                        pdfFile.FreeMemory();
                        pdfFile.Dispose();
                    }
                }
                catch
                {

                }
            }
        }

        ///<summary>
        /// PDF文件压缩
        ///</summary>
        ///<param name="Quality">压缩质量之参数</param>
        ///<param name="Kind">压缩质量的方式参数</param>
        ///<param name="filesPath">要压缩的文件路径</param>
        ///<param name="outPath">输出文件路径</param>
        ///<param name="pagenumber">要转换的页码数</param>
        ///<param name="iniPath">配置文件路径</param>
        protected void CCompress(string Quality, string Kind, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, string szFolder, int progStart = 0, int progEnd = 100)
        {
            // Compression variant that sets OptimizationOptions itself and saves without comparing
            // sizes. With no usable range the opened source document is optimized directly;
            // otherwise the listed pages are copied into a new document first.
            try
            {
                //输出文件和文件名称处理
                string sFileTitle = PubMethod.pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                string outFilePath = Path.Combine(outPath, sFileTitle + "_compress.pdf");
                // On a clash a random suffix from 1000 to 9998 goes between the title and
                // _compress.
                if (File.Exists(outFilePath))
                {
                    Random ran = new Random();
                    int RandKey = ran.Next(1000, 9999);
                    outFilePath = Path.Combine(outPath, sFileTitle + "_" + RandKey.ToString() + "_compress.pdf");
                }
                Document pdfFile;
                //PDF文件解析
                try
                {
                    if (!File.Exists(filesPath))
                    {
                        iniHelp.Write(iniPath, "error", "message", "The file does not exist", "");
                        intResult = -1;
                        return;
                    }

                    pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
                }
                catch
                {
                    iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                Document pdfNew = new Document();

                int PageCount = pdfFile.Pages.Count;
                List<int> pagelist = string.IsNullOrEmpty(pageRange) ? null : Fpagenum.GetPage(pageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    // pdfNew now refers to the source document, the empty document created above
                    // is no longer referenced, and progress jumps to 50.
                    pdfNew = pdfFile;
                    iniHelp.Write(iniPath, "progress", "progress", "50", "");
                }
                else
                {
                    // Progress is (i + 1) * 94 / count + 4, so 2 pages give 51 and 98; a page that
                    // fails to copy skips its write.
                    for (int i = 0; i < pagelist.Count; i++)
                    {
                        try
                        {
                            int intIndex = pagelist[i];
                            pdfNew.Pages.Add(pdfFile.Pages[intIndex]);
                        }
                        catch
                        {
                            continue;
                        }
                        //进度输出
                        iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * 94 / pagelist.Count) + (5 - 1)).ToString(), "");
                        pubMethod.memoryDispose(this);
                    }
                }


                // Kind and Quality are parsed without defaults here, so empty or non-numeric
                // values throw and end in the catch with -1.
                int CompresType = int.Parse(Kind);
                int nQuality = int.Parse(Quality);
                OptimizationOptions opti = new OptimizationOptions();
                opti.ImageCompressionOptions.ImageQuality = nQuality;
                opti.ImageCompressionOptions.CompressImages = true;
                opti.ImageCompressionOptions.Version = ImageCompressionVersion.Standard;
                // Kind 2 also caps image resolution at quality + 50 and allows images to be
                // resized; quality 60 gives a cap of 110.
                if (2 == CompresType)
                {
                    opti.ImageCompressionOptions.MaxResolution = nQuality + 50;
                    opti.ImageCompressionOptions.ResizeImages = true;
                }
                opti.LinkDuplcateStreams = true;
                opti.RemoveUnusedObjects = true;
                opti.RemoveUnusedStreams = true;
                opti.AllowReusePageContent = true;
                opti.UnembedFonts = false;

                // The options are applied to pdfNew in place and the result is saved straight to
                // the output path.
                pdfNew.OptimizeResources(opti);
                pdfNew.Save(outFilePath);

                iniHelp.Write(iniPath, "outputfiles", "file_0", outFilePath, "");
                pdfNew.FreeMemory();
                pdfNew.Dispose();
                iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
                pubMethod.memoryDispose(this);
            }
            catch
            {
                intResult = -1;
            }
        }


        ///<summary>
        /// PDF解密
        ///</summary>
        ///<param name="filesPath">要转换的文件路径</param>
        ///<param name="outPath">输出文件路径</param>
        ///<param name="pagenumber">要转换的页码数</param>
        ///<param name="iniPath">配置文件路径</param>
        protected void CDecode(string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, int progStart = 0, int progEnd = 100)
        {
            // Opens the document with the given password, copies the selected pages into a new
            // document and saves that as title_suffix.pdf, using one fixed suffix normally and
            // Decrypt when bIsOverseas is set.
            Document subPdfDoc = null;
            try
            {
                string strNewFileName = "已解除密码";
                if (GlobsytaFenble.bIsOverseas)
                {
                    strNewFileName = "Decrypt";
                }
                #region 设置文件输出路径
                string sFileTitle = PubMethod.pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                sFileTitle = sFileTitle + "_" + strNewFileName;
                // SubFilePathStr builds the path without an extension and .pdf is appended; on a
                // clash a random number from 1000 to 9998 follows the title, and the result is
                // then passed through SubFilePathStr again.
                string outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle, 1, 255) + ".pdf";
                if (File.Exists(outFilePath))
                {
                    Random ran = new Random();
                    int RandKey = ran.Next(1000, 9999);
                    outFilePath = string.Format("{0}_{1}.pdf", Path.Combine(outPath, sFileTitle), RandKey.ToString());
                }
                #endregion

                #region 设置输出路径
                outFilePath = pubMethod.SubFilePathStr(outPath, Path.GetFileNameWithoutExtension(outFilePath), 1, 255);
                outFilePath += ".pdf";
                #endregion

                #region 解析文件

                // A wrong password or unreadable file throws here and lands in the catch, which
                // reports "The file could not be opened".
                subPdfDoc = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);


                int PageCount = subPdfDoc.Pages.Count;
                // A document with no pages ends with -1 and no error message.
                if (PageCount == 0)
                {
                    intResult = -1;
                    return;
                }
                // GetPage is called even for an empty range here; an empty result falls back to
                // all pages.
                List<int> pagelist = Fpagenum.GetPage(pageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }

                Document pdfDoc = new Document();
                // Progress (i + 1) * 99 / count stops the loop at 99 before the final 100; 3 pages
                // give 33, 66 and 99.
                for (int i = 0; i < pagelist.Count; i++)
                {
                    try
                    {
                        Page objPage = subPdfDoc.Pages[pagelist[i]];
                        if (objPage == null) { continue; }
                        pdfDoc.Pages.Add(objPage);
                    }
                    catch
                    {

                    }
                    //进度输出
                    iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * 99 / pagelist.Count)).ToString(), "");
                }
                pdfDoc.Save(outFilePath);
                pdfDoc.FreeMemory();
                pdfDoc.Dispose();
                #endregion
                // filecount, progress and the file_0 path are written only after the save
                // succeeded.
                iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(iniPath, "progress", "progress", "100", "");
                iniHelp.Write(iniPath, "outputfiles", "file_0", outFilePath, "");
            }
            catch
            {
                intResult = -1;
                iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
            }
            finally
            {
                if (subPdfDoc != null)
                {
                    subPdfDoc.FreeMemory();
                    subPdfDoc.Dispose();
                }
            }
        }


        /// <summary>
        /// 图片转换
        /// </summary>
        /// <param name="newImg">要转换的图片</param>
        /// <param name="strFileExt">转换格式参数</param>
        /// <param name="strSaveFileName">保存图片路径</param>
        /// <param name="strIniPath">配置文件路径</param>
        /// <param name="nIndex">外层循环参数</param>
        /// <param name="strFilterImg">是否进行文件过滤</param>
        /// <returns>true: 保存成功; flase: 保存失败</returns>
        protected bool SaveImageByType(System.Drawing.Image newImg, string strFileExt, string strSaveFileName, string strIniPath, int nIndex, string strFilterImg)
        {
            // Two filters, both active unless strFilterImg is exactly "0": an image narrower or
            // shorter than 10 pixels is refused before encoding, and for bmp, gif, jpg, png and
            // tif an image whose encoded size is at most 2048 bytes is refused. emf and wmf get
            // only the pixel filter.
            long lngMaxLength = 2 * 1024;       //过滤体积下限，不超过该值的图片不保存
            int nFilterLength = 10;             //过滤最小值
            bool bResult = true;

            if (string.Compare(strFilterImg, "0") != 0)
            {
                // Example: a 300 by 8 image fails because its height is under 10, so nothing is
                // written and false is returned.
                if (newImg.Size.Width < nFilterLength || newImg.Size.Height < nFilterLength)
                {
                    return false;
                }
            }

            // The stream is used only to probe the encoded size in the chosen format before the
            // real save to disk.
            MemoryStream objImageStream = new MemoryStream();
            // An extension outside these seven cases writes nothing, and the method still returns
            // true.
            switch (strFileExt)
            {
                case "bmp":
                    if (string.Compare(strFilterImg, "0") != 0)
                    {
                        if (objImageStream != null)
                        {
                            newImg.Save(objImageStream, ImageFormat.Bmp);
                            // break inside this if leaves the whole switch, so the file save and
                            // the INI entry below are skipped and false is returned.
                            if (objImageStream.Length <= lngMaxLength)
                            {
                                bResult = false;
                                break;
                            }
                        }
                    }
                    // The extension is appended to strSaveFileName, and the INI key file_nIndex
                    // takes the caller's running count of saved files.
                    newImg.Save(strSaveFileName + ".bmp", ImageFormat.Bmp);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".bmp", "");
                    break;
                case "emf":
                    newImg.Save(strSaveFileName + ".emf", ImageFormat.Emf);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".emf", "");
                    break;
                case "gif":
                    if (string.Compare(strFilterImg, "0") != 0)
                    {
                        if (objImageStream != null)
                        {
                            newImg.Save(objImageStream, ImageFormat.Gif);
                            if (objImageStream.Length <= lngMaxLength)
                            {
                                bResult = false;
                                break;
                            }
                        }
                    }
                    newImg.Save(strSaveFileName + ".gif", ImageFormat.Gif);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".gif", "");
                    break;
                case "jpg":
                    if (string.Compare(strFilterImg, "0") != 0)
                    {
                        if (objImageStream != null)
                        {
                            newImg.Save(objImageStream, ImageFormat.Jpeg);
                            if (objImageStream.Length <= lngMaxLength)
                            {
                                bResult = false;
                                break;
                            }
                        }
                    }
                    newImg.Save(strSaveFileName + ".jpg", ImageFormat.Jpeg);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".jpg", "");
                    break;
                case "png":
                    if (string.Compare(strFilterImg, "0") != 0)
                    {
                        if (objImageStream != null)
                        {
                            newImg.Save(objImageStream, ImageFormat.Png);
                            if (objImageStream.Length <= lngMaxLength)
                            {
                                bResult = false;
                                break;
                            }
                        }
                    }
                    newImg.Save(strSaveFileName + ".png", ImageFormat.Png);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".png", "");
                    break;
                case "tif":
                    if (string.Compare(strFilterImg, "0") != 0)
                    {
                        if (objImageStream != null)
                        {
                            newImg.Save(objImageStream, ImageFormat.Tiff);
                            if (objImageStream.Length <= lngMaxLength)
                            {
                                bResult = false;
                                break;
                            }
                        }
                    }
                    newImg.Save(strSaveFileName + ".tif", ImageFormat.Tiff);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".tif", "");
                    break;
                case "wmf":
                    newImg.Save(strSaveFileName + ".wmf", ImageFormat.Wmf);
                    iniHelp.Write(strIniPath, "outputfiles", "file_" + (nIndex).ToString(), strSaveFileName + ".wmf", "");
                    break;
            }

            // The probe stream is closed whether or not a file was saved.
            if (objImageStream != null)
            {
                objImageStream.Close();
            }
            return bResult;
        }


        ///<summary>
        /// PDF文档分页图片抽取
        ///</summary>
        ///<param name="filesPath">要转换的文件路径</param>
        ///<param name="outPath">输出文件路径</param>
        ///<param name="pagenumber">要转换的页码数</param>
        ///<param name="iniPath">配置文件路径</param>
        protected void CGetImg(string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, string strFilterImg, int progStart = 0, int progEnd = 100)
        {
            #region 确定转换后的图片保存文件夹
            // Extracts images page by page, first from stamp annotations and then from the page's
            // image resources, into a new folder, naming each file after its page and a running
            // image number. The document is opened outside any try, so open failures reach the
            // constructor's log with -1.
            string strTaskName = "GetImage";
            string sFileTitle = PubMethod.pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
            string outFilePath = string.Empty;
            if (GlobsytaFenble.bIsOverseas)
            {
                outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + strTaskName, 0, 230);
            }
            else
            {
                outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + GlobsytaFenble.strTaskName.ToUpper() + "_" + GlobsytaFenble.strProductName, 0, 230);
            }
            // Opened before any folder is created, so an unreadable file creates no folder.
            Document pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
            // If the folder already exists a random suffix from 1000 to 9998 is added, placed
            // before the task name when bIsOverseas is set and after the product name otherwise.
            if (Directory.Exists(outFilePath))
            {
                Random ran = new Random();
                int RandKey = ran.Next(1000, 9999);
                if (GlobsytaFenble.bIsOverseas)
                {
                    outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle, 0, 230);
                    outFilePath = outFilePath + "_" + RandKey.ToString() + "_" + strTaskName;
                }
                else
                {
                    outFilePath = pubMethod.SubFilePathStr(outPath, sFileTitle + "_" + GlobsytaFenble.strTaskName.ToUpper() + "_" + GlobsytaFenble.strProductName, 0, 230);
                    outFilePath = outFilePath + "_" + RandKey.ToString();
                }
            }
            #endregion

            if (!Directory.Exists(outFilePath))
            {
                Directory.CreateDirectory(outFilePath);
            }

            // outFileDir keeps the folder itself for the cleanup at the end.
            string outFileDir = outFilePath;

            if (string.IsNullOrEmpty(strFilterImg))
            {
                strFilterImg = "1";
            }
            int PageCount = pdfFile.Pages.Count;
            if (string.IsNullOrEmpty(fileExt) || fileExt.Length < 1)
            {
                fileExt = "jpg";
            }
            List<int> pagelist = Fpagenum.GetPage(pageRange, PageCount);
            if (pagelist == null || pagelist.Count < 1)
            {
                pagelist = new List<int>();
                for (int j = 1; j <= PageCount; j++)
                {
                    pagelist.Add(j);
                }
            }
            // From here outFilePath is the folder joined with the title and serves as the file
            // name prefix.
            outFilePath = pubMethod.SubFilePathStr(outFilePath, sFileTitle, 1, 240);
            int intFileCount = 0;
            // intImageCount starts at 1 for file names and intFileCount at 0 for INI keys; both
            // advance together and only after a successful save, so refused images leave no gaps.
            int intImageCount = 1;
            // Progress after each page is (i + 1) * 94 / count + 5, so a single page reports 99
            // before the final 100.
            for (int i = 0; i < pagelist.Count; i++)
            {
                int nPageIndex = pagelist[i];
                // Annotations are 1-based; only StampAnnotation entries that carry an image stream
                // are used.
                int intPictures = pdfFile.Pages[nPageIndex].Annotations.Count;

                for (int k = 1; k <= intPictures; k++)
                {
                    try
                    {
                        StampAnnotation objImage = pdfFile.Pages[nPageIndex].Annotations[k] as StampAnnotation;
                        if (objImage == null || objImage.Image == null) { continue; }
                        System.Drawing.Image newImg = System.Drawing.Image.FromStream(objImage.Image);
                        // With prefix P, page 3 and image number 2 the name is P_3_2, before
                        // SaveImageByType adds the extension.
                        string strSaveFileName = string.Format("{0}_{1}_{2}", outFilePath, nPageIndex, intImageCount);
                        //判断保存图片格式是否正确
                        if (SaveImageByType(newImg, fileExt, strSaveFileName, iniPath, intFileCount, strFilterImg))
                        {
                            intImageCount += 1;
                            intFileCount += 1;
                        }
                        newImg.Dispose();
                    }
                    catch
                    {

                    }
                }

                // Resource images are first encoded as JPEG into memory and reloaded, then saved
                // in fileExt; their names use "{0}{1}_{2}" with no underscore after the prefix,
                // giving P3_2 for the same example.
                if (pdfFile.Pages[nPageIndex].Resources.Images != null && pdfFile.Pages[nPageIndex].Resources.Images.Count > 0)
                {
                    XImageCollection images_collection = pdfFile.Pages[nPageIndex].Resources.Images;
                    for (int k = 1; k <= images_collection.Count; k++)
                    {
                        try
                        {
                            DraneZo.XImage image = images_collection[k];
                            MemoryStream ImageStream = new MemoryStream();
                            image.Save(ImageStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                            System.Drawing.Image newImg = System.Drawing.Image.FromStream(ImageStream);
                            string strSaveFileName = string.Format("{0}{1}_{2}", outFilePath, nPageIndex, intImageCount);
                            //判断保存图片格式是否正确
                            if (SaveImageByType(newImg, fileExt, strSaveFileName, iniPath, intFileCount, strFilterImg))
                            {
                                intImageCount += 1;
                                intFileCount += 1;
                            }
                            newImg.Dispose();
                        }
                        catch
                        {

                        }
                    }
                }

                //进度输出
                iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * 94 / pagelist.Count) + (6 - 1)).ToString(), "");
                pubMethod.memoryDispose(this);
            }
            iniHelp.Write(iniPath, "outputfiles", "filecount", intFileCount.ToString(), "");
            // When nothing was saved the newly created folder is deleted, after filecount 0 has
            // already been written.
            if (intFileCount == 0 && Directory.Exists(outFileDir))
            {
                pubMethod.DeleteFolder(outFileDir);
            }
            // pagelist is empty only when the document has no pages, since the fallback otherwise
            // fills in every page.
            if (pagelist.Count == 0)
            {
                intResult = -1;
            }
            iniHelp.Write(iniPath, "progress", "progress", "100", "");
        }


        // 获取PDF文档转换为压缩格式后的体积大小(线程调用方式)
        protected void GetCompressSizeForThread(string filesPath, string pageRange, string filePwd, string Quality, string Kind)
        {
            // Estimates the compressed size without writing a file: the selected pages are saved
            // in at most six groups to memory streams, each stream is compressed on a thread-pool
            // worker, and the estimate is printed with Console.Write. Paths that cannot estimate
            // print the original size.
            Document pdfNew = null;
            try
            {
                long lngOldSize = pubMethod.GetFileSize(filesPath);   //源文件大小为压缩前大小
                // A size of 0 prints 0 and stops.
                if (lngOldSize == 0)
                {
                    Console.Write(lngOldSize);    // 通过标准输出流返回给调用方
                    return;
                }

                #region 解析文件

                Document pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);

                #endregion

                #region 添加页码数据到PDF文档中
                pdfNew = new Document();
                List<int> pagelist = Fpagenum.GetPage(pageRange, pdfFile.Pages.Count);
                if (pagelist == null || pagelist.Count < 1)
                {
                    // With no usable range pdfNew is the source document itself; otherwise it
                    // holds copies of the listed pages.
                    pdfNew = pdfFile;
                }
                else
                {
                    for (int i = 0; i < pagelist.Count; i++)
                    {
                        try
                        {
                            int intIndex = pagelist[i];
                            pdfNew.Pages.Add(pdfFile.Pages[intIndex]);
                        }
                        catch
                        {

                        }
                    }
                }

                #endregion

                // No copied pages means nothing to compress, so the original size is printed.
                if (pdfNew.Pages.Count == 0)
                {
                    Console.Write(lngOldSize);    // 通过标准输出流返回给调用方
                    return;
                }

                if (string.IsNullOrEmpty(Quality))
                {
                    Quality = Convert.ToString(60);
                }

                if (string.IsNullOrEmpty(Kind))
                {
                    Kind = Convert.ToString(1);
                }
                int nQuality = int.Parse(Quality);
                int nCompressType = int.Parse(Kind);

                #region 拆分文件分为线程数控制  默认是5条

                // intSplitCount is pages per group, ceil(count / 5); intPartCount is the number of
                // full groups and intRemain the leftover pages. Example: 12 pages give 3 per group
                // and 4 full groups; 7 pages give 2 per group, 3 full groups and 1 leftover, 4
                // groups in all. Full groups never exceed 5, so there are at most 6 streams.
                double dPdfPageCount = 5;
                int intSplitCount = (int)Math.Ceiling(pdfNew.Pages.Count / dPdfPageCount);
                int intRemain = pdfNew.Pages.Count % intSplitCount;     // 拆分后剩余页的数量
                int intPartCount = pdfNew.Pages.Count / intSplitCount;   // 拆分目标数量
                #endregion


                #region 遍历拆分目标列表 计算压缩结果
                List<System.IO.Stream> lsStreams = new List<System.IO.Stream>();

                long lngNewSize = 0;  //拆分后各部分压缩前的大小
                long lngCompressSize = 0;  //拆分后各部分压缩后的大小
                // Group k takes pages k * size + 1 through (k + 1) * size, using 1-based page
                // indexes; lngNewSize sums the uncompressed group sizes.
                for (int k = 0; k < intPartCount; k++)
                {
                    Document newPdf = new Document();
                    for (int j = (k * intSplitCount); j < ((k + 1) * intSplitCount); j++)
                    {
                        try
                        {
                            newPdf.Pages.Add(pdfNew.Pages[(j + 1)]);
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        if (0 < newPdf.Pages.Count)
                        {
                            MemoryStream streamNew = new MemoryStream();
                            newPdf.Save(streamNew);
                            lngNewSize = lngNewSize + streamNew.Length;
                            lsStreams.Add(streamNew);
                            newPdf.FreeMemory();
                            newPdf.Dispose();
                        }
                    }
                    catch
                    {

                    }
                }

                // The leftover group starts right after the last full group.
                if (0 < intRemain - 0)
                {
                    Document newPdf = new Document();
                    for (int k = intPartCount * intSplitCount; k < (intPartCount * intSplitCount) + intRemain; k++)
                    {
                        try
                        {
                            newPdf.Pages.Add(pdfNew.Pages[(k + 1)]);
                        }
                        catch
                        {

                        }

                    }

                    try
                    {
                        if (0 < newPdf.Pages.Count)
                        {
                            MemoryStream streamNew = new MemoryStream();
                            newPdf.Save(streamNew);
                            lngNewSize = lngNewSize + streamNew.Length;
                            lsStreams.Add(streamNew);
                            newPdf.FreeMemory();
                            newPdf.Dispose();
                        }
                    }
                    catch
                    {

                    }
                }

                if (lsStreams.Count == 0)
                {
                    intResult = -1;
                    return;
                }
                // One event per stream; each worker sets its event when done, and a failure while
                // queuing sets it too, so WaitAll below can return.
                ManualResetEvent[] mr = new ManualResetEvent[lsStreams.Count];
                for (int i = 0; i < lsStreams.Count; i++)
                {
                    // tmpEvent, FileStream and FilePath are declared inside the loop, so each
                    // lambda captures its own values rather than the last iteration's.
                    ManualResetEvent tmpEvent = null;

                    try
                    {
                        System.IO.Stream FileStream = lsStreams[i];
                        string FilePath = string.Empty;

                        tmpEvent = mr[i] = new ManualResetEvent(false);

                        ThreadPool.QueueUserWorkItem(
                        new WaitCallback((obj) =>
                        {
                            // Interlocked.Add keeps the shared total correct while workers finish
                            // in any order; each worker's stream is closed by
                            // GetCompressPdfStreamSizeEx.
                            long intCompressSize = GetCompressPdfStreamSizeEx(FileStream, nQuality, nCompressType, FilePath);
                            Interlocked.Add(ref lngCompressSize, intCompressSize);
                            tmpEvent.Set();
                        }));
                    }
                    catch
                    {
                        if (tmpEvent != null) { tmpEvent.Set(); }
                    }

                }

                //主线程等待子线程完成任务
                System.Threading.WaitHandle.WaitAll(mr);
                #endregion

                // The estimate is the original size minus the bytes compression saved on the
                // parts. Example: original 1,000,000, parts 900,000 uncompressed and 400,000
                // compressed give 500,000. If the compressed parts come out larger than the
                // uncompressed ones, the original size is printed instead.
                long lngSub = lngOldSize - (lngNewSize - lngCompressSize);
                if (lngCompressSize > lngNewSize || lngSub > lngOldSize)
                {
                    Console.Write(lngOldSize);    // 通过标准输出流返回给调用方
                }
                else
                {
                    Console.Write(lngSub);    // 通过标准输出流返回给调用方
                }
            }
            catch
            {
                intResult = -1;
            }
            finally
            {
                if (pdfNew != null)
                {
                    pdfNew.FreeMemory();
                    pdfNew.Dispose();
                }
            }
        }

        // 获取PDF文档转换为压缩格式后的体积大小
        protected static MemoryStream GetCompressPdfStream(Document pdfFileTmp, System.IO.Stream pdfFileStream, int nImageQuality, int nCompressType, int nResolution, bool bImgCompressByAspose, string strFileOutPath)
        {
            // Loads a new document from the stream, compresses it through pdfCompress and returns
            // it saved into a new MemoryStream. pdfFileTmp is a by-value parameter, so assigning
            // it here does not change the caller's variable.
            MemoryStream streamNew = new MemoryStream();
            #region 创建副本对象 
            pdfFileTmp = new Document(pdfFileStream);
            pdfCompress.PdfCompressByAspose(pdfFileTmp, (PubOperate.CompressType)nCompressType, nImageQuality, nResolution, bImgCompressByAspose, strFileOutPath);
            // After Save the stream position sits at its end; callers read only Length.
            pdfFileTmp.Save(streamNew);
            #endregion
            return streamNew;
        }


        // 获取PDF文档转换为压缩格式后的体积大小
        protected static long GetCompressPdfStreamSizeEx(System.IO.Stream pdfFileStream, int nImageQuality, int nCompressType, string strFileOutPath)
        {
            // Three attempts, each reading the same input stream again: quality at 72 with the
            // flag true; quality minus 15, at least 1, at 96 with true; quality at 72 with false.
            // If all fail the size is taken as length * quality / 100, so 2,000,000 bytes at
            // quality 60 give 1,200,000.
            long lngNewSpace = 0;
            Document pdfFileTmp = null;
            MemoryStream streamNew = new MemoryStream();
            #region 计算压缩后大小
            try
            {
                //PDF压缩方式
                streamNew = GetCompressPdfStream(pdfFileTmp, pdfFileStream, nImageQuality, nCompressType, 72, true, strFileOutPath);
                lngNewSpace = streamNew.Length;
            }
            catch
            {
                try
                {
                    if (pdfFileTmp != null) { pdfFileTmp.FreeMemory(); pdfFileTmp.Dispose(); pdfFileTmp = null; }
                    // Example: quality 10 gives -5, which is raised to 1.
                    int nNoAssImageQuality = nImageQuality - 15;
                    if (nNoAssImageQuality <= 0)
                    {
                        nNoAssImageQuality = 1;
                    }
                    streamNew = GetCompressPdfStream(pdfFileTmp, pdfFileStream, nNoAssImageQuality, nCompressType, 96, true, strFileOutPath);
                    lngNewSpace = streamNew.Length;
                }
                catch
                {
                    try
                    {
                        if (pdfFileTmp != null) { pdfFileTmp.FreeMemory(); pdfFileTmp.Dispose(); pdfFileTmp = null; }
                        streamNew = GetCompressPdfStream(pdfFileTmp, pdfFileStream, nImageQuality, nCompressType, 72, false, strFileOutPath);
                        lngNewSpace = streamNew.Length;
                    }
                    catch
                    {
                        lngNewSpace = pdfFileStream.Length * nImageQuality / 100;
                    }
                }
            }
            finally
            {
                // The input stream is closed here, so each stream handed in serves a single size
                // calculation.
                try
                {
                    streamNew.Close();
                    streamNew.Dispose();
                    pdfFileStream.Close();
                    pdfFileStream.Dispose();
                    if (pdfFileTmp != null) { pdfFileTmp.FreeMemory(); pdfFileTmp.Dispose(); }
                }
                catch
                {

                }
            }
            #endregion
            return lngNewSpace;

        }





        // 获取PDF文档转换为压缩格式后的体积大小
        protected static long GetCompressPdfStreamSize(System.IO.Stream pdfFileStream, int nImageQuality, int nCompressType)
        {
            // Single-attempt variant that sets OptimizationOptions itself; if optimizing or saving
            // throws, the input length is returned, which means no saving. The input stream is
            // closed in the finally.
            long lngNewSpace = 0;
            #region 创建副本对象 
            Document pdfFileTmp = new Document(pdfFileStream);
            #endregion

            #region 计算压缩后大小
            MemoryStream streamNew = new MemoryStream();
            try
            {
                //PDF压缩
                OptimizationOptions opti = new OptimizationOptions();
                opti.ImageCompressionOptions.ImageQuality = nImageQuality;
                opti.ImageCompressionOptions.CompressImages = true;

                opti.ImageCompressionOptions.Version = ImageCompressionVersion.Standard;

                // Kind 2 caps image resolution at quality + 50, so quality 60 gives 110, and
                // allows images to be resized.
                if (2 == nCompressType)
                {
                    opti.ImageCompressionOptions.MaxResolution = nImageQuality + 50;
                    opti.ImageCompressionOptions.ResizeImages = true;
                }

                opti.LinkDuplcateStreams = true;
                opti.RemoveUnusedObjects = true;
                opti.RemoveUnusedStreams = true;
                opti.AllowReusePageContent = true;
                opti.UnembedFonts = false;

                pdfFileTmp.OptimizeResources(opti);
                pdfFileTmp.Save(streamNew);
                lngNewSpace = streamNew.Length;
            }
            catch
            {
                lngNewSpace = pdfFileStream.Length;
            }
            finally
            {
                try
                {
                    streamNew.Close();
                    streamNew.Dispose();
                    pdfFileStream.Close();
                    pdfFileStream.Dispose();
                    pdfFileTmp.FreeMemory();
                    pdfFileTmp.Dispose();
                }
                catch
                {

                }
            }
            #endregion
            return lngNewSpace;

        }





        /// <summary>
        /// 在pdf指定页面添加水印
        /// </summary>

        protected void PdfAddWatermark(string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string filePwd, string waterType, string waterCon, string strImgPos, string strImgRotate, string strImgTrans
            , string strImgScale, string strFontName, string strFontSize, int progStart = 0, int progEnd = 100)
        {
            // Applies PdfWatermark.PdfPageAddWatermark to each selected page in place and saves
            // the whole document as title_watermark.pdf. waterCon is loaded as a bitmap only when
            // it names an existing file; it is passed on as is in every case, together with that
            // bitmap or null.
            Bitmap waterMarkBitmap = null;
            Document pdfFile = null;
            try
            {
                if (!File.Exists(filesPath))
                {
                    iniHelp.Write(iniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }

                #region 确定转换后的目录

                string outFilePath;

                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                    pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
                    outFilePath = Path.Combine(outPath, sFileTitle + "_watermark.pdf");
                    // On a clash a random suffix from 1000 to 9998 goes between the title and
                    // _watermark.
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(outPath, sFileTitle + "_" + RandKey.ToString() + "_watermark.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                #endregion

                int PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    intResult = -1;
                    return;
                }
                if (!string.IsNullOrEmpty(waterCon) && File.Exists(waterCon))
                {
                    waterMarkBitmap = new Bitmap(waterCon);
                }

                List<int> pagelist = string.IsNullOrEmpty(pageRange) ? null : Fpagenum.GetPage(pageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }
                // A page that throws is skipped together with its progress write; progress is
                // (progEnd - progStart) * j / count + progStart, so 4 pages give 0, 25, 50 and 75
                // before the final progEnd.
                for (int j = 0; j < pagelist.Count; j++)
                {
                    try
                    {
                        int nPageIndex = pagelist[j];
                        //添加水印方式
                        PubMethod.PdfWatermark.PdfPageAddWatermark(pdfFile.Pages[nPageIndex], waterType, waterCon, waterMarkBitmap, strImgPos, strImgTrans, strImgRotate, strImgScale, strFontName, strFontSize);
                    }
                    catch
                    {
                        continue;
                    }
                    //进度输出
                    iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) * j / pagelist.Count) + progStart).ToString(), "");
                    pubMethod.memoryDispose(this);
                }
                pdfFile.Save(outFilePath);
                iniHelp.Write(iniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
            }
            catch
            {
                // This catch returns without changing intResult.
                return;
            }
            finally
            {
                // The document and the loaded bitmap are released on every path.
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
                if (waterMarkBitmap != null)
                {
                    waterMarkBitmap.Dispose();
                }
                pubMethod.memoryDispose(this);
            }
        }



        /// <summary>
        /// 批量旋转文件页面数据
        /// </summary>
        /// <param name="strFileRorateInfo">旋转信息数据(形式：页码:旋转标识),各项以分隔符分割</param>
        /// <param name="cSeparator">待分隔的符号</param>
        /// <returns>返回字典数据</returns>
        private Dictionary<int, int> AnalyzeRotateStr(string strFileRorateInfo, char cSeparator)
        {
            // Parses "page:flag" items split by cSeparator into a dictionary. Empty items and
            // items without exactly one colon are skipped, the first entry for a page wins, and
            // non-numeric parts make int.Parse throw. Example with ';': "2:1;4:3;2:2" gives {2: 1,
            // 4: 3}.
            Dictionary<int, int> dicRotate = new Dictionary<int, int>();
            string[] arrFileRorateInfo = strFileRorateInfo.Split(cSeparator);
            foreach (string strRotateInfo in arrFileRorateInfo)
            {
                if (string.IsNullOrEmpty(strRotateInfo)) { continue; }
                string[] arrRotateInfo = strRotateInfo.Split(':');
                if (2 != arrRotateInfo.Length) { continue; }
                int intPageIndex = int.Parse(arrRotateInfo[0]);
                int intRotateFlag = int.Parse(arrRotateInfo[1]);
                if (!dicRotate.ContainsKey(intPageIndex))
                {
                    dicRotate.Add(intPageIndex, intRotateFlag);
                }
            }
            return dicRotate;
        }


        /// <summary>
        /// pdf旋转(PDF页面旋转)
        /// </summary>
        /// <param name="strFilePath">工作PDF文档路径</param>
        /// <param name="strFilePwd">工作PDF文档解密密码</param>
        /// <param name="strPageRange">工作PDF文档输出页码</param>
        /// <param name="strFileRorateInfo">文件旋转信息</param>
        /// <param name="strFileOutPath">输出路径</param>
        /// <param name="strIniPath">配置文件路径</param>
        protected void CPdfRotate(string strFilePath, string strFilePwd, string strPageRange, string strFileRorateInfo, string strFileOutPath, string strIniPath, int progStart = 0, int progEnd = 100)
        {
            // Rotates pages in place by adding the requested turn to each page's current rotation,
            // then saves either the whole document or only the pages in strPageRange as
            // title_rotate.pdf.
            Document pdfFile = null;
            try
            {
                if (!File.Exists(strFilePath))
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }
                #region 确定转换后的目录

                string outFilePath;
                int PageCount;

                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(strFilePath));
                    pdfFile = new Document(strFilePath, string.IsNullOrEmpty(strFilePwd) ? "" : strFilePwd);
                    outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_rotate.pdf");
                    // On a clash a random suffix from 1000 to 9998 goes between the title and
                    // _rotate.
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_" + RandKey.ToString() + "_rotate.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                #endregion

                PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    iniHelp.Write(strIniPath, "error", "message", "Invalid file", "");
                    intResult = -1;
                    return;
                }

                //反馈进度
                iniHelp.Write(strIniPath, "progress", "progress", "20", "");
                // Progress is 20 before rotation, spread from 20 to 60 over the rotation entries,
                // then 80 and finally 100.
                progStart = 20;
                progEnd = 60;
                #region 批量独立旋转逻辑
                // Entries are ';'-separated "pages:turn" pairs, and an empty entry only advances
                // progress. An entry whose page part GetPage cannot resolve rotates every page.
                string[] arrSplitInfo = strFileRorateInfo.Split(';');
                for (int i = 0; i < arrSplitInfo.Length; i++)
                {
                    string strInfo = arrSplitInfo[i];
                    if (string.IsNullOrEmpty(strInfo))
                    {
                        //进度输出
                        iniHelp.Write(strIniPath, "progress", "progress", ((((float)(i + 1)) / arrSplitInfo.Length) * (progEnd - progStart) + progStart).ToString(), "");
                        continue;
                    }
                    string strPageNumber = string.Empty;
                    int intIndex = 0;
                    pubMethod.AnalyzeRotateInfoSplitStr(strInfo, ':', out strPageNumber, out intIndex);       // "2,4:1","2:1","4:1"
                    List<int> pagelist = Fpagenum.GetPage(strPageNumber, PageCount);
                    if (pagelist == null || pagelist.Count < 1)
                    {
                        pagelist = new List<int>();
                        for (int j = 1; j <= PageCount; j++)
                        {
                            pagelist.Add(j);
                        }
                    }

                    for (int j = 0; j < pagelist.Count; j++)
                    {
                        int nPageIndex = pagelist[j];

                        // Page numbers outside 1 to PageCount are ignored.
                        if (nPageIndex < 1 || nPageIndex > PageCount) { continue; }
                        Page objPage = pdfFile.Pages[nPageIndex];
                        if (objPage != null)
                        {
                            Rotation tmpRotate = objPage.Rotate;
                            // The turn number is cast directly to EnumImgRotate; values other than
                            // ROTATE_90, ROTATE_180 and ROTATE_270 leave the page as it is.
                            Common.Define.EnumImgRotate nImgRotatType = (Common.Define.EnumImgRotate)intIndex;
                            // The table adds the turn to the current rotation, wrapping at 360.
                            // Example: a page at on90 given ROTATE_270 ends at None, and a page at
                            // on180 given ROTATE_90 ends at on270. A page named in two entries is
                            // turned twice.
                            switch (objPage.Rotate)
                            {
                                case Rotation.None:
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on90;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on180;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on270;
                                    }
                                    break;
                                case Rotation.on90:
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on180;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on270;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.None;
                                    }
                                    break;
                                case Rotation.on180:
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on270;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.None;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on90;
                                    }
                                    break;
                                case Rotation.on270:
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.None;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on90;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == nImgRotatType)
                                    {
                                        tmpRotate = Rotation.on180;
                                    }
                                    break;
                            }
                            objPage.Rotate = tmpRotate;

                        }
                    }
                    //进度输出
                    iniHelp.Write(strIniPath, "progress", "progress", ((((float)(i + 1)) / arrSplitInfo.Length) * (progEnd - progStart) + progStart).ToString(), "");
                }
                //反馈进度
                iniHelp.Write(strIniPath, "progress", "progress", "80", "");
                // With a page range only those pages go into a new document for saving, carrying
                // the rotations set above; without one the full document is saved.
                if (!string.IsNullOrEmpty(strPageRange))
                {
                    //提取指定页面
                    List<int> lsPage = Fpagenum.GetPage(strPageRange, PageCount);
                    if (lsPage != null && lsPage.Count > 0)
                    {
                        Document pdfDoc = new Document();
                        for (int i = 0; i < lsPage.Count; i++)
                        {
                            try
                            {
                                Page objPage = pdfFile.Pages[lsPage[i]];
                                if (objPage == null) { continue; }
                                pdfDoc.Pages.Add(objPage);
                            }
                            catch
                            {

                            }
                        }
                        pdfDoc.Save(outFilePath);
                        pdfDoc.FreeMemory();
                        pdfDoc.Dispose();
                    }
                }
                else
                {
                    pdfFile.Save(outFilePath);
                }

                #endregion
                iniHelp.Write(strIniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(strIniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(strIniPath, "progress", "progress", "100", "");
            }
            catch
            {
                intResult = -1;
                return;
            }
            finally
            {
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
            }
        }


        /// <summary>
        /// PDF加密
        /// </summary>
        /// <param name="strFilePath">工作PDF文档路径</param>
        /// <param name="strFilePwd">工作PDF文档解密密码</param>
        /// <param name="strPageRange">工作PDF文档处理页码(暂时不需要)</param>
        /// <param name="strFileNewPwd">工作PDF文档加密密码</param>
        /// <param name="strFileOutPath">文档输出路径</param>
        /// <param name="strIniPath">配置文件路径</param>

        protected void CPdfEncode(string strFilePath, string strFilePwd, string strPageRange, string strFileNewPwd, string strFileOutPath, string strIniPath, int progStart = 0, int progEnd = 100)
        {
            // Encrypts the whole document and saves it as title_encode.pdf, reporting fixed
            // progress steps 20, 40, 60, 80 and 100.
            Document pdfFile = null;
            try
            {
                //反馈进度
                iniHelp.Write(strIniPath, "progress", "progress", "20", "");
                if (!File.Exists(strFilePath))
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }

                //反馈进度
                iniHelp.Write(strIniPath, "progress", "progress", "40", "");
                #region 确定转换后的目录
                string outFilePath;
                int PageCount;

                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(strFilePath));
                    pdfFile = new Document(strFilePath, string.IsNullOrEmpty(strFilePwd) ? "" : strFilePwd);
                    outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_encode.pdf");
                    // On a clash a random suffix from 1000 to 9998 goes between the title and
                    // _encode.
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_" + RandKey.ToString() + "_encode.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                #endregion
                PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    iniHelp.Write(strIniPath, "error", "message", "Invalid file", "");
                    intResult = -1;
                    return;
                }

                //反馈进度
                iniHelp.Write(strIniPath, "progress", "progress", "60", "");

                // The new password is used as both the user and the owner password, all privileges
                // are allowed, and AESx128 is the algorithm.
                DocumentPrivilege privilege = DocumentPrivilege.AllowAll;
                pdfFile.Encrypt(strFileNewPwd, strFileNewPwd, privilege, DraneZo.CryptoAlgorithm.AESx128, false);

                //反馈进度
                iniHelp.Write(strIniPath, "progress", "progress", "80", "");

                pdfFile.Save(outFilePath);

                iniHelp.Write(strIniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(strIniPath, "outputfiles", "filecount", "1", "");

                iniHelp.Write(strIniPath, "progress", "progress", "100", "");
            }
            catch
            {
                intResult = -1;
                return;
            }
            finally
            {
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
            }
        }


        /// <summary>
        /// PDF去水印(去除图片)
        /// </summary>
        /// <param name="strFilePath">工作PDF文档路径</param>
        /// <param name="strFilePwd">工作PDF文档解密密码</param>
        /// <param name="strPageRange">工作PDF文档处理页码</param>
        /// <param name="strFileOutPath">输出文档路径</param>
        /// <param name="strIniPath">配置文件路径</param>
        protected void CPdfDeleteWatermark(string strFilePath, string strFilePwd, string strPageRange, string strFileOutPath, string strIniPath, int progStart = 0, int progEnd = 100)
        {
            // Copies the selected pages into a new document after stripping two kinds of content
            // from each: unnamed image resources whose key is Im followed by digits, and the image
            // shown through the page's Watermark, removed by collapsing the form that draws it or,
            // failing that, the watermark's own rectangle.
            Document pdfFile = null;
            try
            {
                if (!File.Exists(strFilePath))
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }
                #region 确定转换后的目录
                string outFilePath;
                int PageCount;
                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(strFilePath));
                    pdfFile = new Document(strFilePath, string.IsNullOrEmpty(strFilePwd) ? "" : strFilePwd);
                    outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_deletewatermark.pdf");
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_" + RandKey.ToString() + "_deletewatermark.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                #endregion
                PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    iniHelp.Write(strIniPath, "error", "message", "Invalid file", "");
                    intResult = -1;
                    return;
                }
                List<int> pagelist = string.IsNullOrEmpty(strPageRange) ? null : Fpagenum.GetPage(strPageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }
                Document pdfDoc = new Document();
                // Progress uses i rather than i + 1, so the first write equals progStart; 4 pages
                // give 0, 25, 50 and 75, then 100 after saving.
                for (int i = 0; i < pagelist.Count; i++)
                {
                    try
                    {
                        Page objPage = pdfFile.Pages[pagelist[i]];
                        if (objPage == null) { continue; }

                        //将所有使用的图片去掉
                        if (objPage.Resources.Images != null && objPage.Resources.Images.Count > 0)
                        {
                            XImageCollection images_collection = objPage.Resources.Images;
                            // Iterates from the last index down because Delete removes an entry
                            // and shifts later ones, which would make an upward loop skip items.
                            for (int j = images_collection.Count; j >= 1; j--)
                            {
                                try
                                {
                                    string strName = images_collection[j].Name;
                                    // Names is 0-based while the collection indexer is 1-based,
                                    // hence j - 1.
                                    string strCheckName = images_collection.Names[j - 1];
                                    bool flagCheck = false;
                                    // Example: Im12 passes because 12 is all digits, Img3 fails,
                                    // and a bare Im is excluded by the length test, since the
                                    // regex alone would also match an empty tail.
                                    if (!string.IsNullOrEmpty(strCheckName) && strCheckName.Length > 2 && strCheckName.StartsWith("Im"))
                                    {
                                        string str = strCheckName.Substring(2);
                                        Regex rg = new Regex("^[0-9]*$");
                                        flagCheck = rg.IsMatch(str);
                                    }
                                    // Both conditions must hold: the image object has no name of
                                    // its own and its resource key matches the pattern.
                                    if (string.IsNullOrEmpty(strName) & flagCheck)
                                    {
                                        images_collection.Delete(j);
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }

                        //去除页面图片
                        if (objPage.Watermark.Image != null)
                        {
                            //这里还要判断整体图片大小，这个判断更准
                            bool watermarkFormFound = false;
                            XFormCollection XFormCollection = objPage.Resources.Forms;
                            if (XFormCollection != null)
                            {
                                // Each form's images are compared with the watermark image by the
                                // pixel size of their grayscale version; a match collapses that
                                // form's bounding box to zero. The break ends only the image loop,
                                // so later forms are still checked and may also be collapsed.
                                for (int j = XFormCollection.Count; j >= 1; j--)
                                {
                                    try
                                    {
                                        XImageCollection images_collection = XFormCollection[j].Resources.Images;
                                        if (images_collection != null)
                                        {
                                            for (int h = images_collection.Count; h >= 1; h--)
                                            {
                                                System.Drawing.Image image_item = images_collection[h].Grayscaled;
                                                if (image_item != null)
                                                {
                                                    if (image_item.Width == objPage.Watermark.Image.Width && image_item.Height == objPage.Watermark.Image.Height)
                                                    {
                                                        XFormCollection[j].BBox = new DraneZo.Rectangle(0, 0, 0, 0);
                                                        watermarkFormFound = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            // When no form matched, the watermark is rebuilt with the same image
                            // and a zero rectangle, but only if its current position has positive
                            // width and height.
                            if (!watermarkFormFound)
                            {
                                if (objPage.Watermark.Position.Width > 0 && objPage.Watermark.Position.Height > 0)
                                {
                                    objPage.Watermark = new Watermark(objPage.Watermark.Image, new DraneZo.Rectangle(0, 0, 0, 0));
                                }
                            }
                        }
                        // The page is added even when nothing was removed; a page that throws
                        // anywhere above is left out of the result.
                        pdfDoc.Pages.Add(objPage);
                    }
                    catch
                    {

                    }
                    //进度输出
                    iniHelp.Write(strIniPath, "progress", "progress", (((((float)(i)) / pagelist.Count)) * (progEnd - progStart) + progStart).ToString(), "");
                }
                pdfDoc.Save(outFilePath);
                pdfDoc.FreeMemory();
                pdfDoc.Dispose();
                iniHelp.Write(strIniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(strIniPath, "outputfiles", "filecount", "1", "");

                iniHelp.Write(strIniPath, "progress", "progress", "100", "");
            }
            catch
            {
                intResult = -1;
                return;
            }
            finally
            {
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
            }
        }

        /// <summary>
        /// PDF删除页面
        /// </summary>
        /// <param name="strFilePath">工作PDF文档路径</param>
        /// <param name="strFilePwd">工作PDF文档解密密码</param>
        /// <param name="strPageRange">工作PDF文档保留页码</param>
        /// <param name="strFileOutPath">文档输出路径</param>
        /// <param name="strIniPath">配置文件路径</param>
        protected void CPdfDeletePage(string strFilePath, string strFilePwd, string strPageRange, string strFileOutPath, string strIniPath, int progStart = 0, int progEnd = 100)
        {
            // Keeps the pages listed in strPageRange, in that order, and writes them to
            // title_removepage.pdf; an empty or unusable range keeps every page. The pages to
            // remove are therefore expressed by leaving them out of the range.
            Document pdfFile = null;
            try
            {
                if (!File.Exists(strFilePath))
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }

                #region 确定转换后的目录
                string outFilePath;
                int PageCount;

                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(strFilePath));
                    pdfFile = new Document(strFilePath, string.IsNullOrEmpty(strFilePwd) ? "" : strFilePwd);
                    outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_removepage.pdf");
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(strFileOutPath, sFileTitle + "_" + RandKey.ToString() + "_removepage.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(strIniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                #endregion
                PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    iniHelp.Write(strIniPath, "error", "message", "Invalid file", "");
                    intResult = -1;
                    return;
                }
                List<int> pagelist = string.IsNullOrEmpty(strPageRange) ? null : Fpagenum.GetPage(strPageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }
                Document pdfDoc = new Document();
                // Progress uses i, so the first write equals progStart; 4 pages give 0, 25, 50 and
                // 75, then 100 after saving.
                for (int i = 0; i < pagelist.Count; i++)
                {
                    try
                    {
                        Page objPage = pdfFile.Pages[pagelist[i]];
                        if (objPage == null) { continue; }
                        pdfDoc.Pages.Add(objPage);
                    }
                    catch
                    {

                    }
                    //进度输出
                    iniHelp.Write(strIniPath, "progress", "progress", (((float)(i)) / pagelist.Count * (progEnd - progStart) + progStart).ToString(), "");
                }
                pdfDoc.Save(outFilePath);
                pdfDoc.FreeMemory();
                pdfDoc.Dispose();
                iniHelp.Write(strIniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(strIniPath, "outputfiles", "filecount", "1", "");

                iniHelp.Write(strIniPath, "progress", "progress", "100", "");
            }
            catch
            {
                intResult = -1;
                return;
            }
            finally
            {
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
            }
        }



        /// <summary>
        /// 新增水印添加功能,支持图片水印和文本水印,同时，支持设置透明度，旋转角度，导出方式
        /// </summary>
        /// <param name="filesPath">要转换的文件路径</param>
        /// <param name="outPath">输出文件的路径</param>
        /// <param name="iniPath">配置文件路径</param>
        /// <param name="pageRange">要转换的页码数</param>
        /// <param name="filePwd">密码文件文档</param>
        /// <param name="waterType">水印类型</param>
        /// <param name="waterCon">水印内容(文本或者路径)</param>
        /// <param name="strImgPos">图片位置</param>
        /// <param name="strImgRotate">旋转角度</param>
        /// <param name="strImgTrans">图片透明度</param>
        /// <param name="strImgScale">图片缩放值</param>
        protected void PdfAddWatermarkEx(string filesPath, string outPath, string iniPath, string pageRange, string filePwd, string waterType, string waterCon, string strImgPos, string strImgRotate
            , string strImgTrans, string strImgScale, string strTextInfo, int progStart = 0, int progEnd = 100)
        {
            // Builds one watermark bitmap from text or from an image file, scales it, applies
            // transparency and rotation, encodes it as PNG once and stamps that stream onto every
            // selected page through PdfPageAddWatermarkEx. The document is changed in place and
            // saved as title_watermark.pdf.
            Bitmap adaptedBitmap = null;
            Bitmap waterMarkBitmap = null;
            Document pdfFile = null;
            try
            {
                if (!File.Exists(filesPath))
                {
                    iniHelp.Write(iniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }

                #region 确定转换后的目录
                string outFilePath;
                int PageCount;
                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                    pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
                    outFilePath = Path.Combine(outPath, sFileTitle + "_watermark.pdf");
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(outPath, sFileTitle + "_" + RandKey.ToString() + "_watermark.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }

                #endregion

                PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    intResult = -1;
                    return;
                }

                #region 先过渡到文档
                // waterType is parsed as an EnumWatermarkType number; a type that is neither text
                // nor image leaves adaptedBitmap null, so the Save on it further down throws into
                // the catch with -1.
                Common.Define.EnumWatermarkType nWatermarkType = (Common.Define.EnumWatermarkType)int.Parse(waterType);
                if (Common.Define.EnumWatermarkType.WATERMAEK_TYPE_TEXT == nWatermarkType)
                {
                    // Style defaults are overwritten field by field from the colon-separated
                    // strTextInfo in the order color, font, size, bold, italic, underline. The
                    // values go into TextHandle's static fields, where later calls in the same
                    // process also see them.
                    string[] textInfo = { "#000000", "宋体", "26", "0", "0", "0" };
                    PubMethod.pubMethod.commonAnalyzeSplitStr(strTextInfo, ':', textInfo);

                    TextHandle.m_nFontColor = textInfo[0];
                    TextHandle.m_strFontName = textInfo[1];
                    TextHandle.m_nFontSize = int.Parse(textInfo[2]);
                    TextHandle.m_nBold = int.Parse(textInfo[3]);
                    TextHandle.m_nItalic = int.Parse(textInfo[4]);
                    TextHandle.m_nUnderline = int.Parse(textInfo[5]);

                    int nTextSize = TextHandle.m_nFontSize;
                    int nImgScale = int.Parse(strImgScale);
                    int nTmpMax = 0;
                    int nTmpMin = 0;
                    // Scale above 50 maps linearly to between 1 and 2 times the font size: size 26
                    // at scale 75 gives 26 + (int)(26 * 0.5) = 39, and scale 100 gives 52.
                    if (nImgScale > 50)
                    {
                        // [ 50~100 ] --> 与0.5 ~ 2倍的转换，以50为基准
                        nTmpMax = nTextSize * 2;
                        nTmpMin = nTextSize;
                        nTextSize = nTmpMin + (int)((nTmpMax - nTmpMin) * ((float)(nImgScale - 50) / 50));
                    }
                    else if (nImgScale < 50)
                    {
                        // [ -1 ~ 50 ] --> 与-2 ~ 0.5倍的转换，以-1为基准
                        nTmpMax = nTextSize;
                        // Scale below 50 maps to between half and full size, with integer halving:
                        // size 26 at scale 25 gives 13 + (int)(13 * 0.5) = 19, and scale 0 gives
                        // 13. Scale exactly 50 keeps the size.
                        nTmpMin = nTextSize / 2;
                        nTextSize = nTmpMin + (int)((nTmpMax - nTmpMin) * ((float)(nImgScale - 0) / 50));
                    }

                    #region 文本处理
                    Font objFont = TextHandle.CreateTextFont(TextHandle.m_strFontName, nTextSize);
                    StringFormat objStringFormat = System.Drawing.StringFormat.GenericTypographic;
                    SizeF objSize = TextHandle.MeasureText(waterCon, objFont, PointF.Empty, objStringFormat);   // 使用字体测量字体的大小
                    objFont.Dispose();
                    // Italic text adds 5 to the measured width; both sizes are rounded up to whole
                    // pixels.
                    int nTextWidth = (int)Math.Ceiling(TextHandle.m_nItalic == 0 ? objSize.Width : objSize.Width + 5); //斜体文本需要增加字符长度度,加*5个字符
                    int nTextHeight = (int)Math.Ceiling(objSize.Height);
                    // TextDealEx renders the text into adaptedBitmap using the measured box, the
                    // transparency and the rotation; a null result ends the task with -1.
                    TextHandle.TextDealEx(waterCon, out adaptedBitmap, nTextWidth, nTextHeight, TextHandle.m_strFontName, nTextSize, int.Parse(strImgTrans), int.Parse(strImgRotate));
                    if (adaptedBitmap == null)
                    {
                        intResult = -1;
                        return;
                    }
                    #endregion
                }
                else if (Common.Define.EnumWatermarkType.WATERMAEK_TYPE_IMAGE == nWatermarkType)
                {
                    if (!string.IsNullOrEmpty(waterCon) && File.Exists(waterCon))
                    {
                        // The image watermark needs an existing file path in waterCon; otherwise
                        // the task ends with -1.
                        waterMarkBitmap = new Bitmap(waterCon);
                    }

                    if (waterMarkBitmap == null)
                    {
                        intResult = -1;
                        return;
                    }

                    #region 图片处理
                    int nImageWidth = waterMarkBitmap.Width;
                    int nImageHeight = waterMarkBitmap.Height;
                    int nImgScale = int.Parse(strImgScale);
                    int nTmpMax = 0;
                    int nTmpMin = 0;

                    // Width and height use the same mapping as the text size: a 200 by 100 image
                    // becomes 300 by 150 at scale 75 and 150 by 75 at scale 25.
                    if (nImgScale > 50)
                    {
                        // [ 50~100 ] --> 与0.5 ~ 2倍的转换，以50为基准
                        nTmpMax = nImageWidth * 2;
                        nTmpMin = nImageWidth;
                        nImageWidth = nTmpMin + (int)((nTmpMax - nTmpMin) * ((float)(nImgScale - 50) / 50));

                        nTmpMax = nImageHeight * 2;
                        nTmpMin = nImageHeight;
                        nImageHeight = nTmpMin + (int)((nTmpMax - nTmpMin) * ((float)(nImgScale - 50) / 50));
                    }
                    else if (nImgScale < 50)
                    {
                        // [ -1 ~ 50 ] --> 与-2 ~ 0.5倍的转换，以-1为基准
                        nTmpMax = nImageWidth;
                        nTmpMin = nImageWidth / 2;
                        nImageWidth = nTmpMin + (int)((nTmpMax - nTmpMin) * ((float)(nImgScale - 0) / 50));

                        nTmpMax = nImageHeight;
                        nTmpMin = nImageHeight / 2;
                        nImageHeight = nTmpMin + (int)((nTmpMax - nTmpMin) * ((float)(nImgScale - 0) / 50));
                    }

                    // ImageDealEx receives the scaled size, 96 for both of the next two arguments,
                    // the transparency and the rotation.
                    PubMethod.ImageHandle.ImageDealEx(waterMarkBitmap, out adaptedBitmap, nImageWidth, nImageHeight, 96, 96, int.Parse(strImgTrans), int.Parse(strImgRotate));

                    if (adaptedBitmap == null)
                    {
                        intResult = -1;
                        return;
                    }
                    #endregion
                }
                #endregion

                List<int> pagelist = string.IsNullOrEmpty(pageRange) ? null : Fpagenum.GetPage(pageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }
                //将处理后的图片转为图片流
                int failCount = 0;
                // The PNG is encoded once and the same stream is handed to every page; failCount
                // counts pages where PdfPageAddWatermarkEx returns -1 or throws, and processing
                // continues either way.
                using (MemoryStream streamWmk = new MemoryStream())
                {
                    adaptedBitmap.Save(streamWmk, ImageFormat.Png);

                    // Progress is (progEnd - progStart) * j / count + progStart and is written for
                    // failed pages too; the final write sets progEnd.
                    for (int j = 0; j < pagelist.Count; j++)
                    {
                        try
                        {
                            int nPageIndex = pagelist[j];
                            //添加水印方式
                            if (PubMethod.PdfWatermark.PdfPageAddWatermarkEx(pdfFile.Pages[nPageIndex], streamWmk, adaptedBitmap.Width, adaptedBitmap.Height, strImgPos) == -1)
                            {
                                failCount++;
                            }
                        }
                        catch
                        {
                            failCount++;
                        }
                        //进度输出
                        iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) * j / pagelist.Count) + progStart).ToString(), "");
                        pubMethod.memoryDispose(this);
                    }
                }
                pdfFile.Save(outFilePath);
                iniHelp.Write(iniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
            }
            catch
            {
                intResult = -1;
                return;
            }
            finally
            {
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
                if (waterMarkBitmap != null)
                {
                    waterMarkBitmap.Dispose();
                }
                if (adaptedBitmap != null)
                {
                    adaptedBitmap.Dispose();
                }
                pubMethod.memoryDispose(this);
            }
        }


        /// <summary>
        /// 新增加页码功能,添加文本
        /// </summary>
        /// <param name="filesPath">要转换的文件路径</param>
        /// <param name="outPath">输出文件的路径</param>
        /// <param name="iniPath">配置文件路径</param>
        /// <param name="pageRange">要转换的页码数</param>
        /// <param name="filePwd">密码文件文档</param>
        /// <param name="waterType">水印类型</param>
        /// <param name="waterCon">起始页码</param>
        /// <param name="strImgPos">页码位置</param>
        /// <param name="strImgRotate">旋转角度</param>
        /// <param name="strImgTrans">透明度</param>
        /// <param name="strImgScale">缩放值</param>
        protected void PdfAddPageNumber(string filesPath, string outPath, string iniPath, string pageRange, string filePwd, string waterType, string waterCon, string strImgPos, string strImgRotate
            , string strImgTrans, string strImgScale, string strTextInfo, int progStart = 0, int progEnd = 100)
        {
            // Stamps consecutive numbers on the selected pages starting at the integer in
            // waterCon; the number follows the page's position in the list, not its page index.
            // Example: start 1 with pages 3, 4 and 5 prints 1, 2 and 3. Each number is drawn into
            // its own bitmap, turned and repositioned to suit the page's rotation, and stamped
            // through PdfPageAddPageNumber.
            Document pdfFile = null;
            try
            {
                if (!File.Exists(filesPath))
                {
                    iniHelp.Write(iniPath, "error", "message", "The file does not exist", "");
                    intResult = -1;
                    return;
                }

                #region 确定转换后的目录

                string outFilePath;
                int PageCount;
                try
                {
                    string sFileTitle = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                    pdfFile = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
                    outFilePath = Path.Combine(outPath, sFileTitle + "_addPageNum.pdf");
                    // On a clash a random suffix from 1000 to 9998 goes between the title and
                    // _addPageNum.
                    if (File.Exists(outFilePath))
                    {
                        Random ran = new Random();
                        int RandKey = ran.Next(1000, 9999);
                        outFilePath = Path.Combine(outPath, sFileTitle + "_" + RandKey.ToString() + "_addPageNum.pdf");
                    }
                }
                catch
                {
                    iniHelp.Write(iniPath, "error", "message", "The file could not be opened", "");
                    intResult = -1;
                    return;
                }
                #endregion

                PageCount = pdfFile.Pages.Count;
                if (PageCount == 0)
                {
                    intResult = -1;
                    return;
                }
                List<int> pagelist = string.IsNullOrEmpty(pageRange) ? null : Fpagenum.GetPage(pageRange, PageCount);
                if (pagelist == null || pagelist.Count < 1)
                {
                    pagelist = new List<int>();
                    for (int j = 1; j <= PageCount; j++)
                    {
                        pagelist.Add(j);
                    }
                }

                #region 图片转换文件

                #region 文字处理
                //反向文字数据,颜色:字体:字体大小:加粗:斜体:下划线  #000000:宋体:10:0:0:0
                string[] arrTextInfo = { "#000000", "宋体", "26", "0", "0", "0" };
                // Same style parsing as PdfAddWatermarkEx, but here the font size from the style
                // string is used without any scaling.
                PubMethod.pubMethod.commonAnalyzeSplitStr(strTextInfo, ':', arrTextInfo);

                TextHandle.m_nFontColor = arrTextInfo[0];
                TextHandle.m_strFontName = arrTextInfo[1];
                TextHandle.m_nFontSize = int.Parse(arrTextInfo[2]);
                TextHandle.m_nBold = int.Parse(arrTextInfo[3]);
                TextHandle.m_nItalic = int.Parse(arrTextInfo[4]);
                TextHandle.m_nUnderline = int.Parse(arrTextInfo[5]);

                int nTextSize = TextHandle.m_nFontSize;

                // One font serves the measurement of every number and is disposed after the loop.
                Font objFont = TextHandle.CreateTextFont(TextHandle.m_strFontName, nTextSize);
                StringFormat objStringFormat = System.Drawing.StringFormat.GenericTypographic;

                int nTextStart = int.Parse(waterCon);
                for (int j = 0; j < pagelist.Count; j++)
                {
                    // Position defaults to 9 when empty and is recomputed on every pass, so the
                    // rotation remap below never carries over to the next page.
                    Common.Define.EnumWatermarkPos nWatermarkPos = (Common.Define.EnumWatermarkPos)(string.IsNullOrEmpty(strImgPos) ? 9 : int.Parse(strImgPos));
                    int ncurTextStart = nTextStart + j;
                    string strCurText = ncurTextStart.ToString();

                    SizeF objSize = TextHandle.MeasureText(strCurText, objFont, PointF.Empty, objStringFormat);   // 使用字体测量字体的大小
                    int nTextWidth = (int)Math.Ceiling(TextHandle.m_nItalic == 0 ? objSize.Width : objSize.Width + 5); //斜体文本需要增加字符长度度,加*5个字符
                    int nTextHeight = (int)Math.Ceiling(objSize.Height);
                    Bitmap adaptedBitmap = null;
                    int nPageIndex = pagelist[j];

                    #region 适配水印图片
                    var pageMediaBox = pdfFile.Pages[nPageIndex];
                    // The requested rotation applies only to pages whose rotation is None; turned
                    // pages get the text rotated by their own angle instead.
                    int nImgRotate = int.Parse(strImgRotate);
                    switch (pageMediaBox.Rotate)
                    {
                        case Rotation.on90:
                            nImgRotate = 90;
                            #region 水印位置适配
                            // Remap for a page turned 90 degrees; position values not listed, such
                            // as 5, stay unchanged.
                            switch (nWatermarkPos)
                            {
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_7:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_1; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_4:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_2; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_1:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_3; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_2:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_6; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_9:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_7; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_6:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_8; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_3:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_9; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_8:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_4; break;
                            }
                            #endregion
                            break;
                        case Rotation.on180:
                            nImgRotate = 180;
                            #region 水印位置适配
                            // For 180 degrees each listed position n becomes 10 - n, for example 7
                            // becomes 3 and 2 becomes 8.
                            switch (nWatermarkPos)
                            {
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_7:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_3; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_4:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_6; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_1:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_9; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_2:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_8; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_9:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_1; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_6:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_4; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_3:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_7; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_8:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_2; break;
                            }
                            break;
                        #endregion
                        case Rotation.on270:
                            nImgRotate = 270;
                            #region 水印位置适配
                            // The 270-degree table is the inverse of the 90-degree one: 1 becomes
                            // 7 here where 7 became 1 there.
                            switch (nWatermarkPos)
                            {
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_7:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_9; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_4:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_8; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_1:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_7; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_2:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_4; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_9:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_3; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_6:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_2; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_3:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_1; break;
                                case Common.Define.EnumWatermarkPos.WATERMAEK_POS_8:
                                    nWatermarkPos = Common.Define.EnumWatermarkPos.WATERMAEK_POS_6; break;
                            }
                            #endregion
                            break;
                    }
                    #endregion

                    // A null bitmap skips the page with no stamp and no progress write.
                    TextHandle.TextDealEx(strCurText, out adaptedBitmap, nTextWidth, nTextHeight, TextHandle.m_strFontName, nTextSize, int.Parse(strImgTrans), nImgRotate);
                    if (adaptedBitmap != null)
                    {
                        int failCount = 0;
                        using (MemoryStream streamWmk = new MemoryStream())
                        {
                            // Each number gets its own PNG stream, and the bitmap is disposed
                            // inside the using once the stamp call has returned.
                            adaptedBitmap.Save(streamWmk, ImageFormat.Png);
                            try
                            {
                                if (PubMethod.PdfWatermark.PdfPageAddPageNumber(pageMediaBox, streamWmk, adaptedBitmap.Width, adaptedBitmap.Height, nWatermarkPos) == -1)
                                {
                                    failCount++;
                                }
                            }
                            catch
                            {
                                failCount++;
                            }

                            if (adaptedBitmap != null)
                            {
                                adaptedBitmap.Dispose();
                            }

                            //进度输出
                            iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) * j / pagelist.Count) + progStart).ToString(), "");
                            pubMethod.memoryDispose(this);
                        }
                    }
                }
                // The shared font is released only after every page has been measured.
                objFont.Dispose();
                #endregion
                #endregion

                // The numbered document is saved as a whole, including pages that got no number.
                pdfFile.Save(outFilePath);
                iniHelp.Write(iniPath, "outputfiles", "file_0", outFilePath, "");
                iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
            }
            catch
            {
                intResult = -1;
                return;
            }
            finally
            {
                if (pdfFile != null)
                {
                    pdfFile.FreeMemory();
                    pdfFile.Dispose();
                }
                pubMethod.memoryDispose(this);
            }

        }

    }
}
