/*
 * Builds PDF files in two ways and reports results through an INI file. The first constructor puts
 * each frame of one or more images onto its own page and writes one PDF. The second loads a
 * presentation, workbook or Word document through AsPoseFile and writes one PDF per page-range
 * group, passing each group to PPTtoPDF, EXCELtoPDF or WORDtoPDF. Those methods share the
 * pdfoutFile field: the PowerPoint and Excel paths append pages to it, while the Word paths
 * replace it. When taskType is "file2pdf" they save and dispose it; otherwise the pages stay in it
 * for the caller. Failures are logged to errlog.txt and set intResult to -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Slides;
using Aspose.Cells;
using ZenbeMex.Saving;
using DraneZo.Facades;
using PubMethod;
using System.IO;
using System.Drawing;
using ZenbeMex;
using Aspose.Slides.Export;

namespace PubOperate
{
    /// <summary>
    /// 转换为PDF、图片合成PDF、图片转换PDF阅读
    /// </summary>
    public class ToPdf
    {
        /// <summary>
        /// 操作过程中，转换成PDF类型的文件无法读取时值为-1，需要返回的值
        /// </summary>
        public int intResult = 0;

        /// <summary>
        /// 转换成PDF类型的文件输出值，操作完成之后对象的值，便于保存为PDF
        /// </summary>
        public DraneZo.Document pdfoutFile = new DraneZo.Document();

        /// <summary>
        /// 空构造函数
        /// </summary>
        public ToPdf()
        { }

        /// <summary>
        /// 图片文件生成为PDF文件
        /// </summary>
        public ToPdf(string taskType, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, int waterType, string waterCon, string strImgCompress, string strOutFileName, string strPageInfo, int progStart = 0, int progEnd = 100)
        {
            // A null path list becomes an empty string so the Split below does not throw.
            if (string.IsNullOrEmpty(filesPath))
            {
                filesPath = string.Empty;
            }

            //输出文件对象
            DraneZo.Document outputPdf = null;

            //生成文件总页数
            int totalPages = 0;

            //长宽分辨率，像素
            float outerRate = 96;

            // These target resolutions are declared outside both loops and start at 96 dpi. Once
            // an oversized frame lowers them to 72 or 200, that value carries over to every later
            // frame and file.
            float outerHeightRate = 96;

            // The finally block runs after both the normal return and the logged exception, so a
            // PDF is still written when at least one page was added before a later file failed.
            try
            {
                //初始化PDF文件
                outputPdf = new DraneZo.Document();

                //获取输入文件
                string[] filesArray = filesPath.Split('|');

                // Each '|'-separated entry is one image. AnalyzeRotateInfoSplitStr splits it on
                // '?' into the image path and a rotation angle.
                for (int i = 0; i < filesArray.Length; i++)
                {
                    //输入路径
                    string fileIn = filesArray[i];

                    //旋转方式
                    string strRotateType = string.Empty;

                    //旋转角度
                    int nTurnAngle = 0;

                    //获取文件旋转方式
                    pubMethod.AnalyzeRotateInfoSplitStr(fileIn, '?', out strRotateType, out nTurnAngle);

                    // An entry that yields no path adds no pages and writes no progress.
                    if (!string.IsNullOrEmpty(strRotateType))
                    {
                        //文件名称
                        string fileName = Path.GetFileNameWithoutExtension(strRotateType);

                        // When no output name is given, the first usable image's file name becomes
                        // the PDF's name.
                        if (string.IsNullOrEmpty(strOutFileName))
                        {
                            strOutFileName = fileName;
                        }

                        //输出文件对象
                        MemoryStream outputStream = null;

                        //图片对象
                        DraneZo.ImageStamp imgStamp = null;

                        //初始图片对象
                        Bitmap img = null;

                        //旋转图片对象
                        Bitmap imgRotate = null;

                        //图片宽度、高度
                        int width = 0, height = 0;

                        //添加页面
                        DraneZo.Page page = null;

                        //图片是否超过设定的大小
                        bool sizeSurpassed = false;

                        //分辨率是否超过宽度或者高度
                        bool outerRateSurpassed = false;

                        //最大允许宽度或高度
                        int outer = 5000;

                        //生成图像对象
                        using (System.Drawing.Image input = System.Drawing.Image.FromFile(strRotateType))
                        {
                            // Frames are counted along the image's first frame dimension, so a
                            // multi-frame image such as a multipage TIFF gives one PDF page per
                            // frame.
                            System.Drawing.Imaging.FrameDimension frameDim = new System.Drawing.Imaging.FrameDimension(input.FrameDimensionsList[0]);

                            // 图片页数
                            int iCount = input.GetFrameCount(frameDim);

                            //转换图片页面
                            for (int ind = 0; ind < iCount; ind++)
                            {
                                // Any failure while re-encoding the frame falls through to the
                                // catch, which tries to build the stamp from the file itself.
                                try
                                {
                                    //增加一个输出页面
                                    page = outputPdf.Pages.Add();

                                    if (page == null) continue;

                                    // The frame must be selected before the Bitmap copy is made,
                                    // so that the copy holds frame ind and not the previous frame.
                                    input.SelectActiveFrame(frameDim, ind);

                                    //单帧图片对象
                                    img = new Bitmap(input);

                                    if (img == null) continue;

                                    //图片旋转操作
                                    pubMethod.BitmapFlip(img, nTurnAngle, out imgRotate);

                                    //图片宽度及高度初始化
                                    width = imgRotate.Width;
                                    // Width and height start at the rotated frame's pixel size.
                                    // They may be scaled down below and are later replaced by the
                                    // page size for A4 and A3.
                                    height = imgRotate.Height;

                                    //压缩时判定分辨率是否超过默认的分辨率
                                    outerRateSurpassed = ("1" == strImgCompress && (imgRotate.VerticalResolution > outerHeightRate ||
                                        imgRotate.HorizontalResolution > outerRate));

                                    //超过默认的宽度或高度，则设置默认分辨率
                                    if ((width > outer) || (height > outer))
                                    {
                                        // A frame wider or taller than 5000 px is scaled down. The
                                        // target drops to 72 dpi, or to 200 dpi when the vertical
                                        // resolution is above 299. Example: 6000×4000 px at 300
                                        // dpi gets 200 dpi.
                                        sizeSurpassed = true;

                                        outerRate = 72;

                                        outerHeightRate = 72;

                                        //分辨率高于此值时，宽度也纵向调整
                                        float ipVResolution = 299;

                                        if (imgRotate.VerticalResolution > ipVResolution)
                                        {
                                            outerRate = 200;

                                            outerHeightRate = 200;
                                        }
                                    }

                                    // The physical size in inches is pixels divided by dpi, then
                                    // multiplied by the target dpi. Only an axis whose own
                                    // resolution exceeds its target is changed. Example: 6000 px
                                    // at 300 dpi is 20 in, giving 4000 px; 4000 px is 13.33 in,
                                    // giving 2666 px.
                                    if (outerRateSurpassed || sizeSurpassed)
                                    {
                                        //获取原始图片的宽度、高度，计算比值调整生成的页面大小
                                        double imgWidth = (double)imgRotate.Width / imgRotate.HorizontalResolution;

                                        double imgHeight = (double)imgRotate.Height / imgRotate.VerticalResolution;

                                        // The imgHeight > 0 guard keeps a zero or missing height
                                        // from replacing the pixel height.
                                        if (imgRotate.VerticalResolution > outerHeightRate && imgHeight > 0)
                                        {
                                            height = (int)(imgHeight * outerHeightRate);
                                        }

                                        if (imgRotate.HorizontalResolution > outerRate && imgWidth > 0)
                                        {
                                            width = (int)(imgWidth * outerRate);
                                        }
                                    }

                                    // The frame is redrawn onto a 24-bit RGB bitmap of the
                                    // computed size. Any alpha channel is dropped before the JPEG
                                    // encoding below.
                                    using (Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                                    {
                                        // When compressing, each axis's resolution is capped at
                                        // its target. Otherwise the frame's own resolution is
                                        // kept.
                                        if (outerRateSurpassed)
                                        {
                                            bmp.SetResolution(
                                                (imgRotate.HorizontalResolution > outerRate ? outerRate : imgRotate.HorizontalResolution),
                                                (imgRotate.VerticalResolution > outerHeightRate ? outerHeightRate : imgRotate.VerticalResolution));
                                        }
                                        else
                                        {
                                            bmp.SetResolution(imgRotate.HorizontalResolution, imgRotate.VerticalResolution);
                                        }

                                        using (Graphics g = Graphics.FromImage(bmp))
                                        {
                                            // The stream stays open after Graphics is disposed,
                                            // because the ImageStamp built from it is used later.
                                            // It is closed at the end of the frame, or in the
                                            // catch.
                                            outputStream = new MemoryStream();

                                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                                            // The whole rotated frame is scaled into the full
                                            // bitmap area with bicubic interpolation.
                                            g.DrawImage(imgRotate, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, imgRotate.Width, imgRotate.Height, GraphicsUnit.Pixel);

                                            bmp.Save(outputStream, System.Drawing.Imaging.ImageFormat.Jpeg);

                                            imgStamp = new DraneZo.ImageStamp(outputStream);
                                        }
                                    }
                                }
                                catch
                                {
                                    //直接生成，获取
                                    try
                                    {
                                        // The fallback stamp reads the image file from disk, so
                                        // the rotation and resizing are not applied to the stamp's
                                        // image. The size values are still taken from the rotated
                                        // frame.
                                        imgStamp = new DraneZo.ImageStamp(strRotateType);

                                        width = imgRotate.Width;

                                        height = imgRotate.Height;
                                    }
                                    catch
                                    {
                                        //释放内存
                                        if (imgRotate != null) imgRotate.Dispose();

                                        if (outputStream != null) { outputStream.Close(); outputStream.Dispose(); }

                                        //清理内存
                                        pubMethod.memoryDispose(this);

                                        // If the fallback also fails, the page added for this
                                        // frame stays blank and is not counted in totalPages.
                                        continue;
                                    }
                                }

                                //输出页面格式设置
                                string outer_pageType = string.Empty;

                                string outer_pageOrient = string.Empty;

                                string outer_pageSize = string.Empty;

                                // strPageInfo is split on ':' into page type, orientation and size
                                // mode.
                                pubMethod.AnalyzePageInfoSplitStr(strPageInfo, ':',
                                    out outer_pageType, out outer_pageOrient, out outer_pageSize);

                                // A4 and A3 sizes are in points, and orientation "1" swaps them to
                                // landscape. Any other type keeps the frame's pixel size as the
                                // page size.
                                if (outer_pageType == "0") //A4
                                {
                                    width = 595;
                                    height = 842;
                                    if (outer_pageOrient == "1") //横纸
                                    {
                                        width = 842;
                                        height = 595;
                                    }
                                }
                                else if (outer_pageType == "1") //A3
                                {
                                    width = 842;
                                    height = 1191;
                                    if (outer_pageOrient == "1") //横纸
                                    {
                                        width = 1191;
                                        height = 842;
                                    }
                                }

                                // The stamp is placed as a background with no indents, and first
                                // sized to fill the whole page.
                                imgStamp.Background = true;
                                imgStamp.XIndent = 0;
                                imgStamp.YIndent = 0;
                                imgStamp.Width = width;
                                imgStamp.Height = height;

                                //计算图片占生成页面的大小
                                if (outer_pageType == "0" || outer_pageType == "1")
                                {
                                    // The image takes 90% of the fitted size when the size mode is
                                    // "1", 76% when it is "2", and 100% otherwise.
                                    double outerPageSizeRate = 1;

                                    if (outer_pageSize == "1")
                                    {
                                        outerPageSizeRate = 0.9;
                                    }
                                    else if (outer_pageSize == "2")
                                    {
                                        outerPageSizeRate = 0.76;
                                    }

                                    double imgWidthToHeightRate = (double)imgRotate.Width / imgRotate.Height;
                                    double pageWidthToHeightRate = (double)width / height;
                                    // The image is fitted by aspect ratio. Example: a 1000×500
                                    // image has ratio 2, and A4 portrait has 595/842 ≈ 0.71. Since
                                    // 2 is larger, at 90% the stamp is 535.5 wide and 595/2×0.9 =
                                    // 267.75 high.
                                    if (imgWidthToHeightRate > pageWidthToHeightRate)
                                    {
                                        imgStamp.Width = width * outerPageSizeRate;
                                        imgStamp.Height = width / imgWidthToHeightRate * outerPageSizeRate;
                                    }
                                    else
                                    {
                                        imgStamp.Width = height * imgWidthToHeightRate * outerPageSizeRate;
                                        imgStamp.Height = height * outerPageSizeRate;
                                    }

                                }

                                //当图片大小小于页面大小时，则设置生成的大小为原图片大小
                                if (width >= imgRotate.Width && height >= imgRotate.Height)
                                {
                                    imgStamp.Width = imgRotate.Width;
                                    imgStamp.Height = imgRotate.Height;
                                }

                                imgStamp.Opacity = 1;

                                imgStamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;

                                imgStamp.VerticalAlignment = DraneZo.VerticalAlignment.Center;

                                page.PageInfo.Margin.Bottom = 0;

                                page.PageInfo.Margin.Top = 0;

                                page.PageInfo.Margin.Left = 0;

                                page.PageInfo.Margin.Right = 0;

                                // Zero margins and a page size equal to width and height let the
                                // centred stamp cover the page exactly as computed.
                                page.SetPageSize(width, height);

                                page.AddStamp(imgStamp);

                                // Page memory is freed as soon as the stamp is added, so large
                                // multi-frame inputs do not accumulate page data.
                                page.FreeMemory();

                                ///总页数
                                totalPages++;

                                //释放内存
                                if (imgRotate != null) imgRotate.Dispose();

                                if (outputStream != null) { outputStream.Close(); outputStream.Dispose(); }

                                //清理内存
                                pubMethod.memoryDispose(this);
                            }
                        }

                        // Progress is reported after each entry. Example: with 4 entries,
                        // progStart 0 and progEnd 100, the first entry writes 0.25×99+0 = 24.75.
                        iniHelp.Write(iniPath, "progress", "progress", (((((float)(i + 1) / filesArray.Length) * (progEnd - 1)) + progStart)).ToString(), "");
                    }
                }

                // Returning still runs the finally block, which is where the PDF is written.
                return;
            }
            catch (Exception err)
            {
                // The error is appended to errlog.txt in the application's base directory, with
                // the time, message and stack trace.
                pubMethod.writelog(
                    Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPDF：{1}{2}", DateTime.Now.ToString(), err.Message, err.StackTrace));
                return;
            }
            finally
            {
                // A PDF is written only if at least one page got a stamp. Otherwise intResult
                // becomes -1.
                if (totalPages > 0)
                {
                    strOutFileName = pubMethod.ReplaceFileNameStr(strOutFileName);

                    //输出文件路径
                    string fileOut = Path.Combine(outPath, strOutFileName + ".pdf");

                    //若文件名重复则进行调整
                    if (File.Exists(fileOut))
                    {
                        // An existing output name gets a random suffix from 1000 to 9998.
                        Random r = new Random();
                        int i = r.Next(1000, 9999);
                        fileOut = Path.Combine(outPath, strOutFileName + "_" + i.ToString() + ".pdf");
                    }

                    // With a watermark type of 1 or more and non-empty content, the document and
                    // output path go to PdfWatermark.WaterMark and its return value becomes
                    // intResult. Otherwise the document is saved directly.
                    if (waterType >= 1 && !string.IsNullOrEmpty(waterCon))
                    {
                        intResult = PdfWatermark.WaterMark(outputPdf, waterType, waterCon, fileOut, tempFolder);
                    }
                    else
                    {
                        outputPdf.Save(fileOut);
                    }

                    // The single output path, a count of 1 and progress 100 are written to the INI
                    // file for the caller to read.
                    iniHelp.Write(iniPath, "outputfiles", "file_0", fileOut, "");
                    iniHelp.Write(iniPath, "outputfiles", "filecount", "1", "");
                    iniHelp.Write(iniPath, "progress", "progress", "100", "");
                }
                else
                {
                    intResult = -1;
                }

                // The document is freed whether or not it was saved.
                if (outputPdf != null) { outputPdf.FreeMemory(); outputPdf.Dispose(); }

                //资源清理
                pubMethod.memoryDispose(this);
            }
        }

        /// <summary>
        /// PDF文件、OFFICE文件进行PDF转换操作
        /// </summary>
        /// <param name="taskType">任务类型</param>
        /// <param name="filesPath">输入文档路径</param>
        /// <param name="outPath">转换后的文档路径</param>
        /// <param name="iniPath">ini路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="tempFolder">临时文件的存放路径</param>
        /// <param name="fileExt">文件后缀名称</param>
        /// <param name="filePwd">输入文件密码</param>
        /// <param name="waterType">水印类型:0-无水印,1-文字水印,2-图片水印</param>
        /// <param name="waterCon">水印内容:文字水印内容或图片水印路径</param>
        /// <param name="strSplitPage">EXCEL操作时的EXCEL转PDF模式，1-等比输出，2-保留格式输出</param>
        /// <param name="strExtendInfo">扩展字段</param>
        /// <param name="progStart">进度条开始值</param>
        /// <param name="progEnd">进度条结束值</param>
        public ToPdf(string taskType, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, int waterType, string waterCon, string strSplitPage, string strExtendInfo, int progStart = 0, int progEnd = 100)
        {
            // Any exception from loading or dispatching is logged and sets intResult to -1.
            try
            {
                //是否处理成功标志
                bool bResult = false;

                //聚合对象
                AsPoseFile asPoseFile = new AsPoseFile(filesPath, iniPath, filePwd, out bResult);

                if (bResult)
                {
                    //操作页面
                    if (pageRange == null)
                    {
                        pageRange = string.Empty;
                    }
                    else
                    {
                        // The merged range string is split on ';' below, and each group becomes
                        // its own PDF. A null range becomes empty, which gives one group and one
                        // file for the whole document.
                        pageRange = Fpagenum.strMergeNum(pageRange, true);
                    }

#region 转换成PDF处理
                    //文件名称
                    string fileName = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));

                    //需要进行转换的页面
                    string[] pageRanges = pageRange.Split(';');

                    //文件名称包括输出路径
                    string fileOutPath = Path.Combine(outPath, fileName);

                    for (int i = 0; i < pageRanges.Length; i++)
                    {
                        //最终输出路径
                        string fileOut = string.Empty;

                        // With several groups, each file gets its group text as a suffix. For a
                        // merged string "1-3;5" this gives name_1-3.pdf and name_5.pdf, while a
                        // single group gives name.pdf.
                        if (pageRanges.Length > 1)
                        {
                            fileOut = fileOutPath + "_" + pageRanges[i] + ".pdf";
                        }
                        else
                        {
                            fileOut = fileOutPath + ".pdf";
                        }

                        //若文件名重复则进行调整
                        if (File.Exists(fileOut))
                        {
                            // An existing name gets a random number from 1000 to 9998 inserted
                            // before the extension.
                            Random r = new Random();
                            int j = r.Next(1000, 9999);
                            fileOut = Path.Combine(Path.GetDirectoryName(fileOut), Path.GetFileNameWithoutExtension(fileOut) + "_" + j.ToString() + Path.GetExtension(fileOut));
                        }

                        //进度条设置
                        progStart = (95 / pageRanges.Length) * i + 5;
                        progEnd = ((95 / pageRanges.Length) * (i + 1)) + 5;

                        // With one group, progEnd would be 100, so it is held at 99. The value 100
                        // is written only after cleanup.
                        if (progEnd >= 100) progEnd = 99;

                        //分类型转换
                        //转化成PDF文档
                        if (asPoseFile.pptFile != null)
                        {
                            this.PPTtoPDF(taskType, asPoseFile.pptFile, fileOut, iniPath, pageRanges[i], tempFolder, fileExt, filePwd, progStart, progEnd, waterType, waterCon, strExtendInfo);
                        }
                        else if (asPoseFile.excelFile != null)
                        {
                            this.EXCELtoPDF(taskType, asPoseFile.excelFile, fileOut, iniPath, pageRanges[i], tempFolder, fileExt, filePwd, progStart, progEnd, waterType, waterCon, strSplitPage, strExtendInfo);
                        }
                        else if (asPoseFile.wordFile != null)
                        {
                            this.WORDtoPDF(taskType, asPoseFile.wordFile, fileOut, iniPath, pageRanges[i], tempFolder, fileExt, filePwd, progStart, progEnd, waterType, waterCon, strExtendInfo);
                        }

                        //输出文件
                        iniHelp.Write(iniPath, "outputfiles", "file_" + i, fileOut, "");
                    }

                    iniHelp.Write(iniPath, "outputfiles", "filecount", pageRanges.Length.ToString(), "");
#endregion

#region 资源清理
                    // Errors while disposing are ignored, so the final progress value of 100 is
                    // still written.
                    try
                    {
                        if (asPoseFile.pdfFile != null)
                        {
                            asPoseFile.pdfFile.FreeMemory(); asPoseFile.pdfFile.Dispose();
                        }

                        if (asPoseFile.pptFile != null) asPoseFile.pptFile.Dispose();

                        if (asPoseFile.excelFile != null) asPoseFile.excelFile.Dispose();
                    }
                    catch { }

                    iniHelp.Write(iniPath, "progress", "progress", "100", "");

                    //清理内存
                    pubMethod.memoryDispose(this);
#endregion
                }
                else
                {
                    // A document that failed to load is reported only through intResult.
                    this.intResult = -1;
                }
            }
            catch (Exception err)
            {
                pubMethod.writelog(
                    Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPDF：{1}{2}", DateTime.Now.ToString(), err.Message, err.StackTrace));
                // The caller sees a failure through intResult being -1.
                this.intResult = -1;
            }
        }

#region EXCEL转换成PDF
        /// <summary>
        /// EXCEL转换成PDF
        /// </summary>
        /// <param name="taskType">任务类型</param>
        /// <param name="excelFile">输入文档对象</param>
        /// <param name="outPath">转换后的文档路径</param>
        /// <param name="iniPath">ini路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="tempFolder">临时文件的存放路径</param>
        /// <param name="fileExt">文件后缀名称</param>
        /// <param name="filePwd">输入文件密码</param>
        /// <param name="waterType">水印类型:0-无水印,1-文字水印,2-图片水印</param>
        /// <param name="waterCon">水印内容-文字、图片路径</param>
        /// <param name="progStart">进度条开始值</param>
        /// <param name="progEnd">进度条结束值</param>
        /// <param name="strSplitPage">1-等比输出，2-保留格式输出</param>
        /// <param name="strExtendInfo">扩展字段</param>
        internal void EXCELtoPDF(string taskType, Aspose.Cells.Workbook excelFile, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, int progStart = 0, int progEnd = 100, int waterType = 0, string waterCon = null, string strSplitPage = "1", string strExtendInfo = "0")
        {
            // A null workbook returns without changing intResult.
            if (excelFile == null) return;

            try
            {
                //获取EXCEL文档的worksheets数
                int worksheets = excelFile.Worksheets.Count;

                // A workbook with no sheets produces no output.
                if (worksheets == 0) return;

                //设置转换页面
                List<int> pages = new List<int>();

                if (pageRange != null && pageRange.Length > 0)
                {
                    // Sheet numbers are 1-based. An empty range, or an empty result from GetPage,
                    // means every sheet is converted.
                    pages = Fpagenum.GetPage(pageRange, worksheets);
                }

                if (pages == null || pages.Count < 1)
                {
                    pages = new List<int>();

                    for (int i = 1; i <= worksheets; i++) pages.Add(i);
                }

                //设置为一页
                Aspose.Cells.PdfSaveOptions excelSaveOptions = new Aspose.Cells.PdfSaveOptions
                {
                    OnePagePerSheet = ((strSplitPage == "1") ? true : false),

                    OptimizationType = Aspose.Cells.Rendering.PdfOptimizationType.Standard,

                    AllColumnsInOnePagePerSheet = true
                };

                //把所有的worksheet转化为可见的状态
                for (int i = 0; i < worksheets; i++)
                {
                    // Every sheet is made visible first, so visibility saved in the workbook does
                    // not affect which sheets are converted.
                    excelFile.Worksheets[i].IsVisible = true;
                }

                //把要转的worksheet之前的worksheet置在不可见状态
                if (pages[0] > 1)
                {
                    // The loop relies on each Save rendering only visible sheets. The sheets
                    // before the first requested one are hidden here.
                    for (int i = 0; i < pages[0] - 1; i++)
                    {
                        excelFile.Worksheets[i].IsVisible = false;
                    }
                }
                //把要转的worksheet之后的worksheet仍置为不可见状态
                for (int i = pages[0]; i < excelFile.Worksheets.Count; i++)
                {
                    // Example: if the first requested sheet is 3, indexes 0 and 1 are hidden
                    // above, index 2 stays visible and every index from 3 up is hidden.
                    excelFile.Worksheets[i].IsVisible = false;
                }

                //一个worksheet转化为PDF格式以后所占的宽度和高度
                double totalWidth = 595;

                // The size starts at A4 in points and grows to the largest page width and height
                // seen across all rendered sheets.
                double toatlHeight = 842;

                //将生成的PDF格式文件转化成一个完整的PDF格式文件
                for (int i = 0; i < pages.Count; i++)
                {
                    // Each pass saves the workbook with only one sheet visible, so its output
                    // holds that sheet's pages.
                    MemoryStream stream = new MemoryStream();

                    excelFile.Save(stream, excelSaveOptions);

                    DraneZo.Document tempPdf = new DraneZo.Document(stream);

                    for (int j = 1; j <= tempPdf.Pages.Count; j++)
                    {
                        // The running maximum is taken over every page of every rendered sheet.
                        totalWidth = totalWidth > tempPdf.Pages[j].Rect.Width ? totalWidth : tempPdf.Pages[j].Rect.Width;
                        toatlHeight = toatlHeight > tempPdf.Pages[j].Rect.Height ? toatlHeight : tempPdf.Pages[j].Rect.Height;
                    }

                    // The rendered pages are appended to the shared pdfoutFile.
                    this.pdfoutFile.Pages.Add(tempPdf.Pages);

                    stream.Flush();

                    // After each save, the next requested sheet is shown and the current one
                    // hidden, using index = sheet number − 1.
                    if (i < pages.Count - 1)
                    {
                        excelFile.Worksheets[pages[i + 1] - 1].IsVisible = true;

                        // Progress is a share of the progStart to progEnd span. With 5 and 36 over
                        // 3 sheets, integer math gives 15, 25 and 36.
                        excelFile.Worksheets[pages[i] - 1].IsVisible = false;
                    }

                    //设置进度值
                    iniHelp.Write(iniPath, "progress", "progress",
                        (((((i + 1) * (progEnd - progStart)) / pages.Count) + progStart)).ToString(), "");
                }

                // taskType is lowercased before the comparison, so any casing of "file2pdf" saves
                // the result here. Otherwise the pages remain in pdfoutFile.
                if (taskType.ToLower() == "file2pdf")
                {
                    // This loop runs only when strSplitPage is not "1". It sets every page to the
                    // largest width and height found above.
                    for (int i = 1; i <= this.pdfoutFile.Pages.Count && strSplitPage != "1"; i++)
                    {
                        this.pdfoutFile.Pages[i].SetPageSize(totalWidth, toatlHeight);
                    }

                    // When strExtendInfo is "1", the document is replaced by ScanPdf.ToScanPdf's
                    // result. The old document is freed only when that result is not null.
                    if ("1" == strExtendInfo)
                    {
                        DraneZo.Document pdfTemp = PubMethod.ScanPdf.ToScanPdf(this.pdfoutFile);

                        if (pdfTemp != null)
                        {
                            this.pdfoutFile.FreeMemory();
                            this.pdfoutFile.Dispose();

                            this.pdfoutFile = pdfTemp;
                        }
                    }

                    // With a watermark type and content, saving goes through
                    // PdfWatermark.WaterMark and its return becomes intResult. Otherwise the
                    // document is saved to outPath.
                    if (waterType > 0 && !string.IsNullOrEmpty(waterCon))
                    {
                        intResult = PdfWatermark.WaterMark(this.pdfoutFile, waterType, waterCon, outPath, tempFolder);
                    }
                    else
                    {
                        this.pdfoutFile.Save(outPath);
                    }

                    // After saving, the shared document is freed and disposed.
                    this.pdfoutFile.FreeMemory();
                    this.pdfoutFile.Dispose();
                }

                //资源清理
                pubMethod.memoryDispose(this);

                // progEnd is written last, so the group's slice ends at its upper bound.
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
            }
            catch (Exception err)
            {
                pubMethod.writelog(
                    Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPDF：{1}{2}", DateTime.Now.ToString(), err.Message, err.StackTrace));
                // Any failure is logged and reported as -1.
                intResult = -1;
            }
        }
#endregion

#region PPT转换成PDF
        /// <summary>
        /// PPT转换成PDF
        /// </summary>
        /// <param name="taskType">任务类型</param>
        /// <param name="pptFile">输入文档对象</param>
        /// <param name="fileOutPath">转换后的文档路径</param>
        /// <param name="iniPath">ini路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="tempFname">临时文件的存放路径</param>
        /// <param name="fileExt">文件后缀名称</param>
        /// <param name="filePwd">输入文件密码</param>
        /// <param name="waterType">水印类型:0-无水印,1-文字水印,2-图片水印</param>
        /// <param name="waterCon">水印内容:文字水印内容或图片水印路径</param>
        /// <param name="progStart">进度条开始值</param>
        /// <param name="progEnd">进度条结束值</param>
        /// <param name="strExtendInfo">扩展字段</param>
        internal void PPTtoPDF(string taskType, Aspose.Slides.Presentation pptFile, string fileOutPath, string iniPath, string pageRange, string tempFname, string fileExt, string filePwd, int progStart = 0, int progEnd = 100, int waterType = 0, string waterCon = null, string strExtendInfo = "0")
        {
            // A null presentation returns without changing intResult.
            if (pptFile == null) return;

            try
            {
                //获取PPT文档得总页数
                int slidesCount = pptFile.Slides.Count;

                if (slidesCount == 0) return;

                //获取指定PDF文档的页数
                List<int> pages = new List<int>();

                if (pageRange != null && pageRange.Length > 0)
                {
                    // Slide numbers are 1-based. An empty range or empty result converts every
                    // slide.
                    pages = Fpagenum.GetPage(pageRange, slidesCount);
                }

                if (pages == null || pages.Count < 1)
                {
                    pages = new List<int>();

                    for (int i = 1; i <= slidesCount; i++) pages.Add(i);
                }

                //获取总文档的页面宽度和高度
                float pageWidth = pptFile.SlideSize.Size.Width;

                // The slide size is read once and passed to the watermark routine.
                float pageHeight = pptFile.SlideSize.Size.Height;

                //转换
                for (int i = 0; i < pages.Count; i++)
                {
                    //将PPT文件按照每一页转化为PDF文档
                    try
                    {
                        MemoryStream tempOut = new MemoryStream();

                        // The one-element array holds the requested slide number and is passed as
                        // the slide list to Save. Each pass therefore renders a single slide into
                        // its own PDF stream.
                        int[] skipPages = { pages[i] };

                        pptFile.Save(tempOut, skipPages, Aspose.Slides.Export.SaveFormat.Pdf);

                        DraneZo.Document doc = new DraneZo.Document(tempOut);

                        //合并到一个PDF中
                        pdfoutFile.Pages.Add(doc.Pages);
                    }
                    catch
                    {
                        // If a slide fails, a blank page is appended so the output keeps one page
                        // per requested slide.
                        this.pdfoutFile.Pages.Add(new DraneZo.Document().Pages.Add());
                    }

                    //设置进度
                    iniHelp.Write(iniPath, "progress", "progress", (((progEnd - progStart) * (i + 1) / pages.Count) + progStart).ToString(), "");
                }

                // Unlike the Excel path, this comparison is case-sensitive.
                if (taskType == "file2pdf")
                {
                    if ("1" == strExtendInfo)
                    {
                        DraneZo.Document pdfTemp = PubMethod.ScanPdf.ToScanPdf(this.pdfoutFile);

                        if (pdfTemp != null)
                        {
                            this.pdfoutFile.FreeMemory();
                            this.pdfoutFile.Dispose();

                            this.pdfoutFile = pdfTemp;
                        }
                    }

                    if (waterType > 0 && !string.IsNullOrEmpty(waterCon))
                    {
                        // The watermark routine also receives the slide width and height read
                        // above.
                        intResult = PdfWatermark.WaterMark(this.pdfoutFile, waterType, waterCon, fileOutPath, tempFname, pageWidth, pageHeight);
                    }
                    else
                    {
                        this.pdfoutFile.Save(fileOutPath);
                    }

                    this.pdfoutFile.FreeMemory();
                    this.pdfoutFile.Dispose();
                }

                // progEnd is written even when the document is kept for the caller.
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");

                //清理内存
                pubMethod.memoryDispose(this);
            }
            catch (Exception err)
            {
                pubMethod.writelog(
                    Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPDF：{1}{2}", DateTime.Now.ToString(), err.Message, err.StackTrace));
                intResult = -1;
            }
        }
#endregion

#region Word文档转换成PDF
        /// <summary>
        /// Word文档转换成PDF
        /// </summary>
        /// <param name="taskType">任务类型</param>
        /// <param name="wordFile">输入文档对象</param>
        /// <param name="fileOutPath">转换后的文档路径</param>
        /// <param name="iniPath">ini路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="tempFname">临时文件的存放路径</param>
        /// <param name="fileExt">文件后缀名称</param>
        /// <param name="filePwd">输入文件密码</param>
        /// <param name="waterType">水印类型:0-无水印,1-文字水印,2-图片水印</param>
        /// <param name="waterCon">水印内容:文字水印内容或图片水印路径</param>
        /// <param name="progStart">进度条开始值</param>
        /// <param name="progEnd">进度条结束值</param>
        /// <param name="strExtendInfo">扩展字段</param>
        internal void WORDtoPDF(string taskType, ZenbeMex.Document wordFile, string fileOutPath, string iniPath, string pageRange, string tempFname, string fileExt, string filePwd, int progStart = 0, int progEnd = 100, int waterType = 0, string waterCon = null, string strExtendInfo = "0")
        {
            // A null document returns without changing intResult.
            if (wordFile == null) return;

            try
            {
                //需要处理的PDF文档的总页数
                int wordPages = wordFile.PageCount;

                // An empty document ends the call. Otherwise the whole document is saved as PDF
                // 1.7 with all fonts embedded, JPEG images at quality 100 and uncompressed text.
                if (wordPages == 0) return;

                //获取页数范围
                ZenbeMex.Saving.PdfSaveOptions wordToPdfOptions = new ZenbeMex.Saving.PdfSaveOptions
                {
                    SaveFormat = ZenbeMex.SaveFormat.Pdf,
                    JpegQuality = 100,
                    Compliance = ZenbeMex.Saving.PdfCompliance.Pdf17,
                    CreateNoteHyperlinks = true,
                    ExportDocumentStructure = true,
                    FontEmbeddingMode = ZenbeMex.Saving.PdfFontEmbeddingMode.EmbedAll,
                    ImageCompression = ZenbeMex.Saving.PdfImageCompression.Jpeg,
                    TextCompression = ZenbeMex.Saving.PdfTextCompression.None
                };

                //需要删除的页数
                string deletPage = string.Empty;

                if (pageRange != null && pageRange.Length > 0)
                {
                    // The result of numberDeduction is used as the list of pages to remove. An
                    // empty range leaves it empty, so no page is deleted.
                    deletPage = Fpagenum.numberDeduction(pageRange, wordPages);
                }
                
                //指定转换页数范围
                List<int> pages = new List<int>();

                if (!string.IsNullOrEmpty(deletPage))
                {
                    // The delete list is expanded into page numbers against the Word page count.
                    pages = Fpagenum.GetPage(deletPage, wordPages);
                }
                
                //设置进度
                iniHelp.Write(iniPath, "progress", "progress", ((progEnd - progStart) / 4 + progStart).ToString(), "");

                // Progress reaches a quarter of the span before conversion and half after. With 5
                // and 36 this gives 12 and then 20.
                MemoryStream stream = new MemoryStream();

                wordFile.Save(stream, wordToPdfOptions);

                // Unlike the presentation and workbook paths, pdfoutFile is replaced by the
                // converted document instead of being appended to.
                this.pdfoutFile = new DraneZo.Document(stream);

                stream.Flush();

                //设置进度
                iniHelp.Write(iniPath, "progress", "progress", ((progEnd - progStart) / 2 + progStart).ToString(), "");

                //删除不需要的页面
                if (pages != null && pages.Count > 0)
                {
                    // Pages are deleted after the full conversion, so the numbers refer to the
                    // rendered PDF's pages.
                    pdfoutFile.Pages.Delete(pages.ToArray());
                }

                // The case-sensitive "file2pdf" check decides between saving here and leaving the
                // document in pdfoutFile.
                if (taskType == "file2pdf")
                {
                    if ("1" == strExtendInfo)
                    {
                        DraneZo.Document pdfTemp = PubMethod.ScanPdf.ToScanPdf(this.pdfoutFile);

                        if (pdfTemp != null)
                        {
                            this.pdfoutFile.FreeMemory();
                            this.pdfoutFile.Dispose();

                            this.pdfoutFile = pdfTemp;
                        }
                    }

                    if (waterType > 0 && !string.IsNullOrEmpty(waterCon))
                    {
                        intResult = PdfWatermark.WaterMark(this.pdfoutFile, waterType, waterCon, fileOutPath, tempFname);
                    }
                    else
                    {
                        this.pdfoutFile.Save(fileOutPath);
                    }

                    //资源清理
                    this.pdfoutFile.FreeMemory();
                    this.pdfoutFile.Dispose();

                    // The stream is closed only after the document built from it has been saved
                    // and disposed.
                    stream.Close(); stream.Dispose();
                }
                
                //清理内存
                pubMethod.memoryDispose(this);

                // progEnd closes this call's progress slice.
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
            }
            catch (Exception err)
            {
                pubMethod.writelog(
                    Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPDF：{1}{2}", DateTime.Now.ToString(), err.Message, err.StackTrace));
                // Any failure is logged and reported as -1.
                intResult = -1;
            }
        }
#endregion

#region WORD文档转换为图像型PDF
        /// <summary>
        /// WORD文档转换为图像型PDF
        /// </summary>
        /// <param name="taskType">任务类型</param>
        /// <param name="wordFile">输入文档对象</param>
        /// <param name="fileOutPath">转换后的文档路径</param>
        /// <param name="iniPath">ini路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="tempFolder">临时文件的存放路径</param>
        /// <param name="filePwd">输入文件密码</param>
        /// <param name="waterType">水印类型:0-无水印,1-文字水印,2-图片水印</param>
        /// <param name="waterCon">水印内容:文字水印内容或图片水印路径</param>
        /// <param name="progStart">进度条开始值</param>
        /// <param name="progEnd">进度条结束值</param>
        internal void WORDtoScanPDF(string taskType, ZenbeMex.Document wordFile, string fileOutPath, string iniPath, string pageRange, string tempFolder, string filePwd, int progStart = 0, int progEnd = 100, int waterType = 0, string waterCon = null)
        {
            // A null document returns without changing intResult.
            if (wordFile == null) return;

            try
            {
                //需要处理的PDF文档的总页数
                int wordPages = wordFile.PageCount;

                if (wordPages == 0) return;

                //获取指定转换的页面
                List<int> pages = Fpagenum.GetPage(pageRange, wordPages);

                // An empty result from GetPage converts every page.
                if (pages == null || pages.Count < 1)
                {
                    pages = new List<int>();

                    for (int i = 1; i <= wordPages; i++) pages.Add(i);
                }

                //设置页面图片输出
                ZenbeMex.Saving.ImageSaveOptions pdfSaveOpt = new ZenbeMex.Saving.ImageSaveOptions(ZenbeMex.SaveFormat.Jpeg);

                // Each page is rendered as a JPEG at 150 dpi and quality 100.
                pdfSaveOpt.Resolution = 150;

                pdfSaveOpt.JpegQuality = 100;

                // A fresh document replaces pdfoutFile, so pages from an earlier call are not
                // carried over.
                this.pdfoutFile = new DraneZo.Document();

                for (int i = 0, l = pages.Count; i < l; i++)
                {
                    // The PDF page is added before rendering. If any later step fails, the page
                    // stays blank and the loop moves on.
                    try
                    {
                        //新建页
                        DraneZo.Page pdfPage = pdfoutFile.Pages.Add();

                        //取得Word文档页面的Image
                        MemoryStream tempOut = new MemoryStream();

                        // PageSet limits each save to page pages[i], giving one image per
                        // iteration.
                        pdfSaveOpt.PageSet = new ZenbeMex.Saving.PageSet(pages[i]);

                        //保存图片文档到流
                        wordFile.Save(tempOut, pdfSaveOpt);

                        //获取Image
                        Bitmap imgWatermark = new Bitmap(tempOut);

                        //增加图片
                        DraneZo.ImageStamp imgStamp = new DraneZo.ImageStamp(tempOut);

                        imgStamp.Background = true;

                        imgStamp.XIndent = 0;

                        imgStamp.YIndent = 0;

                        // The stamp and the page both take the image's pixel size, so the image
                        // fills the page. An A4 page at 150 dpi gives about 1240 units of width.
                        imgStamp.Width = imgWatermark.Width;

                        imgStamp.Height = imgWatermark.Height;

                        imgStamp.Opacity = 1;

                        //设置PDF文档的页边距
                        pdfPage.PageInfo.Margin.Bottom = 0;

                        pdfPage.PageInfo.Margin.Top = 0;

                        pdfPage.PageInfo.Margin.Left = 0;

                        pdfPage.PageInfo.Margin.Right = 0;

                        //设置页面大小
                        pdfPage.SetPageSize(imgWatermark.Width, imgWatermark.Height);

                        //添加图形到PDF文档
                        pdfPage.AddStamp(imgStamp);

                        //资源清理
                        pdfPage.FreeMemory();
                    }
                    catch
                    { }
                }
                
                // Half of the span is written once all pages are rendered.
                iniHelp.Write(iniPath, "progress", "progress", ((progEnd - progStart) / 2 + progStart).ToString(), "");

                // Only "file2pdf" saves here. Other task types leave the pages in pdfoutFile.
                if (taskType == "file2pdf")
                {
                    //水印
                    if (waterType > 0 && !string.IsNullOrEmpty(waterCon))
                    {
                        // This path has no ToScanPdf step. The watermark return value becomes
                        // intResult.
                        intResult = PdfWatermark.WaterMark(this.pdfoutFile, waterType, waterCon, fileOutPath, tempFolder);
                    }
                    else
                    {
                        this.pdfoutFile.Save(fileOutPath);
                    }

                    //资源清理
                    this.pdfoutFile.FreeMemory();
                    // After saving, the document is freed and disposed.
                    this.pdfoutFile.Dispose();
                }

                //清理内存
                pubMethod.memoryDispose(this);

                // progEnd marks the end of this call's progress.
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
            }
            catch (Exception err)
            {
                pubMethod.writelog(
                    Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPDF：{1}{2}", DateTime.Now.ToString(), err.Message, err.StackTrace));
                // Any failure is logged and reported as -1.
                intResult = -1;
            }
        }
#endregion
    }
}
