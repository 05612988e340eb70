/*
 * Command-line tool that opens a PDF, optionally rotates selected pages, optionally picks a subset
 * of pages, and writes the result as a PDF, as one image per page, or as a Word document. Main
 * reads positional arguments, falling back to defaults for any that are missing, and passes them
 * to CPdfRotate, which does the rotation and extraction and then hands the chosen document to
 * PDFCIMG or ToWord. Page expressions everywhere go through GetPage, and an empty or unparsable
 * expression means every page. All paths report failure by setting the shared static intResult,
 * which Main turns into the process exit code.
 */
using DraneZo.Facades;
using DraneZo.Text;
using ZenbeMex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;

namespace PDFGetPage
{
    class Program
    {
        /// <summary>
        /// Process result shared by every method: 0 means success, -1 means failure. Main copies it
        /// to Environment.ExitCode, so any method that sets -1 makes the process fail.
        /// </summary>
        public static int intResult = 0;

        /// <summary>
        /// Positional arguments: 0 input PDF, 1 password, 2 output path, 3 page range to keep, 4
        /// output format ("pdf", "png" or "docx"), 5 rotation spec, 6 temp folder. Each argument is
        /// optional only if all later ones are also omitted.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
               
                // License both libraries before any document is opened; License swallows its own
                // errors.
                License();

                #region 转换
                string strFilePath;		//文件路径
                string strFilePwd;		//密码
                string strFileOutPath;	//生成文件路径

                int progStart = 0;		//进程启动参数5
                int progEnd = 100;		//进程启动参数6

                if (args.Length >= 1)
                {
                    strFilePath = args[0];
                }
                else
                {
                    strFilePath = "D:\\download\\download.pdf";
                }

                if (args.Length >= 2)
                {
                    strFilePwd = args[1];
                }
                else
                {
                    strFilePwd = "";
                }

                if (args.Length >= 3)
                {
                    strFileOutPath = args[2];
                }
                else
                {
                    strFileOutPath = "C:\\Users\\user\\Desktop\\pdfEdit\\download.png";
                }

                string strPageRange = "";
                if (args.Length >= 4)
                {
                    strPageRange = args[3];
                }

                string outputFormat = "png";
                if (args.Length >= 5)
                {
                    outputFormat = args[4];
                }

                // Rotation spec format is "pages:value" items joined by ';'. For this default,
                // page 1 gets value 1 (ROTATE_90) and page 2 gets value 3 (ROTATE_270).
                string fileRorateInfo = "1:1;2:3";
                if (args.Length >= 6)
                {
                    fileRorateInfo = args[5];
                }

                // Temp folder is only used by the docx path, which writes intermediate batch files
                // there.
                string tempFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
                if (args.Length >= 7)
                {
                    tempFolder = args[6];
                }
                CPdfRotate(strFilePath, strFilePwd, strPageRange, fileRorateInfo, strFileOutPath, outputFormat, tempFolder, progStart, progEnd);

                #endregion

            }
            catch (Exception ex)
            {
                // Any exception not handled further down ends up here and the run is marked as
                // failed.
                Console.WriteLine("saveeee" + ex + "-----");
                intResult = -1;
            }
            Environment.ExitCode = intResult;
        }

        /// <summary>
        /// Rotates pages in place on the loaded document, builds the document to output (a new
        /// document holding the selected pages, or the loaded one itself when no range is given),
        /// then dispatches on outputFormat.
        /// </summary>
        private static void CPdfRotate(string strFilePath, string strFilePwd, string strPageRange, string strFileRorateInfo, string strFileOutPath, string outputFormat, string tempFolder, int progStart = 0, int progEnd = 100)
        {
            DraneZo.Document pdfFile = null;
            try
            {
                // A missing input file or a document with zero pages stops the run with -1 before
                // anything is written.
                if (!File.Exists(strFilePath))
                {
                    intResult = -1;
                    return;
                }

                //初始化Document
                pdfFile = new DraneZo.Document(strFilePath, string.IsNullOrEmpty(strFilePwd) ? "" : strFilePwd);
                // Page numbers in DraneZo are 1-based, so count is also the highest valid page
                // number.
                int count = pdfFile.Pages.Count;
                if (count == 0)
                {
                    intResult = -1;
                    return;
                }

                progEnd = 60;
                //page旋转
                string[] strArray = strFileRorateInfo.Split(new char[] { ';' });
                // Each ';' item is applied in order, so a page named in two items is rotated
                // twice; for example "1:1;1:1" leaves page 1 at 180° if it started at 0°.
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Empty items, such as those produced by a trailing ';', are skipped.
                    if (strArray[i] == "")
                    {
                        continue;
                    }
                    string item = string.Empty;
                    int rotateValue = 0;
                    // AnalyzeRotateInfoSplitStr splits "2-4:2" into the page expression "2-4" and
                    // the value 2.
                    AnalyzeRotateInfoSplitStr(strArray[i], ':', out item, out rotateValue);
                    List<int> pageItemList = GetPage(item, count);
                    // An empty or unparsable page expression applies the rotation to every page,
                    // so ":1" rotates the whole document.
                    if (pageItemList == null || pageItemList.Count < 1)
                    {
                        pageItemList = new List<int>();
                        for (int j = 1; j <= count; j++)
                        {
                            pageItemList.Add(j);
                        }
                    }
                    //旋转pageitems中的页码
                    for (int j = 0; j < pageItemList.Count; j++)
                    {
                        // GetPage can return single numbers that are out of range, so every index
                        // is checked against 1..count here before it is used.
                        if (pageItemList[j] < 1 || pageItemList[j] > count)
                        {
                            continue;
                        }
                        DraneZo.Page page = pdfFile.Pages[pageItemList[j]];
                        if (page == null)
                        {
                            continue;
                        }
                        DraneZo.Rotation rotateOrientation = page.Rotate;
                        // The integer value is cast to EnumImgRotate: 1 is 90°, 2 is 180° and 3 is
                        // 270° clockwise. Any other value, including the flip values 4 and 5 and a
                        // failed parse (0), leaves rotateOrientation at the current page rotation.
                        Common.Define.EnumImgRotate rotateType = (Common.Define.EnumImgRotate)rotateValue;
                        // Adds the requested clockwise turn to the page's current rotation modulo
                        // 360; for example a page at on270 with ROTATE_180 becomes on90.
                        switch (page.Rotate)
                        {
                            case DraneZo.Rotation.on0:
                                {
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on90;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on180;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on270;
                                    }
                                    break;
                                }
                            case DraneZo.Rotation.on90:
                                {
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on180;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on270;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on0;
                                    }
                                    break;
                                }
                            case DraneZo.Rotation.on180:
                                {
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on270;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on0;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on90;
                                    }
                                    break;
                                }
                            case DraneZo.Rotation.on270:
                                {
                                    if (Common.Define.EnumImgRotate.ROTATE_90 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on0;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_180 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on90;
                                    }
                                    else if (Common.Define.EnumImgRotate.ROTATE_270 == rotateType)
                                    {
                                        rotateOrientation = DraneZo.Rotation.on180;
                                    }
                                    break;
                                }
                        }
                        page.Rotate = rotateOrientation;
                    }
                }

                //提取页码
                DraneZo.Document newpdfFile = new DraneZo.Document();
                // With a range, the selected pages are appended to a new document in the order
                // GetPage returns them, so "3,1" puts page 3 before page 1.
                if (!string.IsNullOrEmpty(strPageRange))
                {
                    List<int> pageList = GetPage(strPageRange, count);
                    if (pageList != null && pageList.Count > 0)
                    {
                        for (int i = 0; i < pageList.Count; i++)
                        {
                            // A page that cannot be fetched or added is skipped instead of
                            // aborting the whole extraction.
                            try
                            {
                                DraneZo.Page page = pdfFile.Pages[pageList[i]];
                                if (page == null)
                                {
                                    continue;
                                }
                                newpdfFile.Pages.Add(page);
                            }
                            catch
                            {
                                continue;
                            }


                        }
                    }
                }
                else
                {
                    // Without a range, the rotated source document itself is passed on, so the
                    // output contains every page.
                    newpdfFile = pdfFile;
                }
                //输出格式


                switch (outputFormat)
                {
                    // Only "pdf", "png" and "docx" produce output. Any other value writes nothing
                    // and leaves intResult at its current value.
                    case "pdf":
                        newpdfFile.Save(strFileOutPath);
                        newpdfFile.FreeMemory();
                        newpdfFile.Dispose();
                        break;
                    case "png":
                        // Passes an empty page range, so every page is rendered, and Kind "0", so
                        // PDFCIMG uses 300 DPI.
                        PDFCIMG(newpdfFile, strFileOutPath, "", outputFormat, "0", "0", 0, 100);
                        break;
                    case "docx":
                        // Passes an empty page range and no water document, so all pages go into a
                        // single Word file. ToWord disposes newpdfFile when it finishes.
                        ToWord(newpdfFile, strFileOutPath, "", "", tempFolder, outputFormat, "", "", 5, 100);
                        break;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("imggg" + ex + "-----");
                intResult = -1;
            }
        }

        /// <summary>
        /// Swaps ASCII square brackets for full-width ones, e.g. "a[1]" becomes "a【1】".
        /// </summary>
        public static string ReplaceFileNameStr(string strFileName)
        {
            strFileName = strFileName.Replace("[", "【");
            strFileName = strFileName.Replace("]", "】");
            return strFileName;
        }

        /// <summary>
        /// Splits "pages:value" into its page expression and an integer value. Parts after the
        /// second one are ignored, and the outputs are "" and 0 when the input is null or empty.
        /// </summary>
        public static void AnalyzeRotateInfoSplitStr(string strFilelist, char cSeparator, out string strFilename, out int nRoteteDegree)
        {
            strFilename = string.Empty;
            nRoteteDegree = 0;
            if (string.IsNullOrEmpty(strFilelist))
            {
                return;
            }

            string[] temp = strFilelist.Split(new char[] { cSeparator });
            for (int i = 0; i < temp.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        strFilename = temp[i];
                        break;
                    case 1:
                        // If the parse fails, TryParse sets the value to 0, which CPdfRotate
                        // treats as "no rotation".
                        int.TryParse(temp[i], out nRoteteDegree);
                        break;
                }
            }
        }

        /// <summary>
        ///PDF转WORD docx==》Word_docxXml
        /// </summary>
        /// <param name="pdfFile">PDF文档ZaldeTorocument对象</param>
        /// <param name="outPath">转换文件输出路径</param>
        /// <param name="iniPath">ini配置文件</param>
        /// <param name="pageRange">要转换的页码范围</param>
        /// <param name="tempFolder">临时文件夹路径</param>
        /// <param name="fileExt">转换格式</param>
        public static void ToWord(DraneZo.Document pdfFile, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, string waterPath, int progStart = 5, int progEnd = 100)
        {
            // Splits pageRange on ';' into segments and converts each segment through CwordPage to
            // outPath, spreading progress 5..99 across the segments. Afterwards it disposes the
            // document it was given.
            try
            {
                DraneZo.DocSaveOptions docXOptions = new DraneZo.DocSaveOptions
                {
                    Format = DraneZo.DocSaveOptions.DocFormat.Docx,
                    RecognizeBullets = false,
                    AddReturnToLineEnd = true,
                    TryMergeAdjacentSameBackgroundImages = false,
                    Mode = DraneZo.DocSaveOptions.RecognitionMode.Flow,
                    ImageResolutionX = 300,
                    ImageResolutionY = 300
                };

                // A null range is treated as empty, which gives one segment covering all pages.
                if (pageRange == null)
                {
                    pageRange = string.Empty;
                }
                string[] strPageRanges = pageRange.Split(new char[] { ';' });
                for (int i = 0; i < strPageRanges.Length; i++)
                {
                    // The integer division gives each segment an equal progress share. With 2
                    // segments 95/2=47, so segment 0 covers 5..52 and segment 1 covers 52..99. A
                    // single segment gets 5..100, which is clamped to 99.
                    progStart = 95 / strPageRanges.Length * i + 5;
                    progEnd = 95 / strPageRanges.Length * (i + 1) + 5;
                    if (progEnd >= 100)
                    {
                        progEnd = 99;
                    }
                    int count = pdfFile.Pages.Count;
                    // An empty or unparsable segment falls back to every page of the document.
                    List<int> pageList = GetPage(strPageRanges[i], count);
                    if (pageList == null || pageList.Count < 1)
                    {
                        pageList = new List<int>();
                        for (int j = 1; j <= count; j++)
                        {
                            pageList.Add(j);
                        }
                    }

                    // Both branches make the same call. The choice between Doc and Docx is made
                    // later in CwordPage from the extension of outPath.
                    if (fileExt == "doc" || fileExt == "wps")
                    {
                        CwordPage(pdfFile, docXOptions, outPath, iniPath, pageList, tempFolder, fileExt, filePwd, waterPath, progStart, progEnd);
                    }
                    else
                    {
                        CwordPage(pdfFile, docXOptions, outPath, iniPath, pageList, tempFolder, fileExt, filePwd, waterPath, progStart, progEnd);
                    }
                }

                // Errors while releasing the document are ignored, so a failure during cleanup
                // cannot turn a finished conversion into -1.
                try
                {
                    if (pdfFile != null)
                    {
                        pdfFile.FreeMemory();
                        pdfFile.Dispose();
                    }
                }
                catch
                { }
            }
            catch (Exception ex)
            {
                Console.WriteLine("wordddd" + ex.Message + "-----");
                intResult = -1;
            }
        }
        /// <summary>
        /// Converts the listed pages to Word in three stages. Pages are written in batches of 50 to
        /// temp PDFs, each batch is converted page by page into a temp docx, and the batch docx
        /// files are merged in order into outPath. Temp files share a unique prefix inside
        /// tempFolder, and each pair is deleted after it is merged.
        /// </summary>
        static void CwordPage(DraneZo.Document pdfDoc, DraneZo.DocSaveOptions docXOptions, string outPath, string iniPath, List<int> pageList, string tempFolder, string fileExt, string filePwd, string waterPath, int progStart = 0, int progEnd = 100)
        {
            ZenbeMex.Document fromDoc = new ZenbeMex.Document();
            DraneZo.DocSaveOptions saveOptions = docXOptions;
            int count = pageList.Count;
            //生成Wordpage
            #region 按batch转换


            int batchSize = 50;
            // Rounds up so a partial last batch is still produced; for example 120 pages gives 3
            // batches covering list positions 0-49, 50-99 and 100-119.
            int batchCounts = (int)Math.Ceiling((double)count / batchSize);

            // A GUID prefix in "N" format (32 hex digits) keeps temp names from clashing between
            // concurrent runs that share tempFolder.
            string outFileTemp = Path.Combine(tempFolder, string.Format("temp{0:N}_", Guid.NewGuid()));

            int pageCountSum = 0;
            int progStep = (progEnd - progStart);
            if (progStep < 9)
            {
                progStep = 0;
            }
            else
            {
                progStep -= 9;
            }
            for (int batch = 1; batch <= batchCounts; batch++)
            {
                int stP = (batch - 1) * batchSize;
                int enP = batch * batchSize > count ? count : batch * batchSize;

                DraneZo.Document tDoc = new DraneZo.Document();
                for (int i = stP; i < enP; i++)
                {
                    try
                    {
                        // pageList holds 1-based page numbers. Any page that fails to copy is
                        // dropped silently from its batch.
                        int pageIndex = pageList[i];
                        DraneZo.Page page = pdfDoc.Pages[pageIndex];
                        tDoc.Pages.Add(page);
                        page.FreeMemory();
                        page.Dispose();
                    }
                    catch
                    { }

                }


                // The batch PDF on disk is what the next stage reads back, so stage one must
                // finish before stage two starts.
                tDoc.Save($"{outFileTemp}pdf_{batch}.pdf");
                tDoc.FreeMemory();
                tDoc.Dispose();


            }


            // One ZenbeMex document is reused for all batches and cleared at the start of each
            // batch, so each batch docx holds only its own pages.
            ZenbeMex.Document batchDoc = new ZenbeMex.Document();

            for (int batch = 1; batch <= batchCounts; batch++)
            {
                foreach (ZenbeMex.Node node in batchDoc.ChildNodes)
                {
                    node.Remove();
                }

                DraneZo.Document batchPdf = new DraneZo.Document(outFileTemp + "pdf_" + batch + ".pdf");
                int pagesCount = batchPdf.Pages.Count;

                // OpenOrCreate with a fresh GUID prefix creates a new file; the finally block
                // closes the stream even if conversion fails.
                FileStream batchDocxStream = new FileStream(outFileTemp + "" + batch + ".docx", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                try
                {
                pageCountSum += pagesCount;


                DraneZo.Document pageDoc = new DraneZo.Document();
                for (int nn = 1; nn <= pagesCount; nn++)
                {
                    // Clears the page from the previous pass so that every save converts exactly
                    // one page.
                    pageDoc.Pages.Delete();

                    DraneZo.Page page = batchPdf.Pages[nn];

                    pageDoc.Pages.Add(page);

                    MemoryStream pageStream = new MemoryStream(8 * 1024 * 1024);//初始化大小为8M内存栈
                    try
                    {
                        // Converts the single page to Docx in memory using the shared recognition
                        // options (flow mode, 300 DPI images).
                        pageDoc.Save(pageStream, saveOptions);
                        pageDoc.FreeMemory();
                    }
                    catch
                    {
                        // If the page cannot be converted, an empty Docx is written instead so the
                        // page still gets a position in the batch.
                        fromDoc.Save(pageStream, ZenbeMex.SaveFormat.Docx);
                    }

                    ZenbeMex.Document toDocTemp = new ZenbeMex.Document(pageStream);
                    // KeepSourceFormatting keeps each page's own styles when it is appended, so
                    // pages converted separately do not adopt each other's styles.
                    batchDoc.AppendDocument(toDocTemp, ImportFormatMode.KeepSourceFormatting);
                    pageStream.Close();
                    pageStream.Dispose();
                    page.FreeMemory();
                }

                batchDoc.Save(batchDocxStream, SaveFormat.Docx);
                batchDocxStream.Flush();
                batchPdf.FreeMemory();
                batchPdf.Dispose();
                pageDoc.FreeMemory();
                pageDoc.Dispose();
                }
                finally
                {
                    batchDocxStream.Close();
                    batchDocxStream.Dispose();
                }
            }








            // Final document that all batch files are appended to in batch order, which keeps the
            // pages in pageList order.
            ZenbeMex.Document wordTemp = new ZenbeMex.Document();
            foreach (ZenbeMex.Node node in wordTemp.ChildNodes)
            {
                node.Remove();
            }

            for (int batch = 1; batch <= batchCounts; batch++)
            {
                string wordpath = outFileTemp + "" + batch + ".docx";
                string pdfpath = outFileTemp + "pdf_" + batch + ".pdf";
                // The batch docx is opened read-only, and its temp docx and PDF are deleted once
                // its content has been appended.
                FileStream reader = new FileStream(wordpath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                ZenbeMex.Document doc = new ZenbeMex.Document(reader);
                wordTemp.AppendDocument(doc, ImportFormatMode.KeepSourceFormatting);

                reader.Close();
                reader.Dispose();
                if (File.Exists(wordpath))
                {
                    File.Delete(wordpath);
                }
                if (File.Exists(pdfpath))
                {
                    File.Delete(pdfpath);
                }
            }

            #region 根据outPath 后缀判断保存的文件格式
            // When waterPath is not empty, that Word document is appended after the converted
            // pages.
            if (waterPath != "")
            {
                ZenbeMex.Document waterDoc = new ZenbeMex.Document(new FileStream(waterPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                wordTemp.AppendDocument(waterDoc, ImportFormatMode.KeepSourceFormatting);
            }
            // ".doc" and ".wps" outputs are saved in the binary Doc format; other names let
            // ZenbeMex pick the format from the extension.
            if (outPath.ToLower().EndsWith(".doc") || outPath.ToLower().EndsWith(".wps"))
                wordTemp.Save(outPath, ZenbeMex.SaveFormat.Doc);
            else
                wordTemp.Save(outPath);

            #endregion


            #endregion
        }

        #region pdf转图片
        /// <summary>
        /// Renders each page to its own image file named fileOutPath_page.ext; for example
        /// "out.png" with page 3 and fileExt "png" gives "out.png_3.png". Quality and Kind are
        /// parsed as integers, so text that is not a number throws.
        /// </summary>
        private static void PDFCIMG(DraneZo.Document pdfFile, string fileOutPath, string pageRange, string fileExt, string Quality, string Kind, int progStart = 0, int progEnd = 100)
        {
            int iKind = Int32.Parse(Kind);
            int qualityvalue = Int32.Parse(Quality);
            DraneZo.Devices.Resolution resolution;
            // Kind 3 uses Quality as the resolution. Any other Kind renders at a fixed 300 DPI.
            if (iKind == 3)
            {
                resolution = new DraneZo.Devices.Resolution(qualityvalue);
            }
            else
            {
                resolution = new DraneZo.Devices.Resolution(300);
            }

            //创建不同类型的设备
            DraneZo.Devices.BmpDevice bmp_device = new DraneZo.Devices.BmpDevice(resolution);
            DraneZo.Devices.EmfDevice emf_device = new DraneZo.Devices.EmfDevice(resolution);
            DraneZo.Devices.GifDevice gif_device = new DraneZo.Devices.GifDevice(resolution);
            DraneZo.Devices.JpegDevice jpg_device = new DraneZo.Devices.JpegDevice(resolution, 100);
            DraneZo.Devices.PngDevice png_device = new DraneZo.Devices.PngDevice(resolution);
            DraneZo.Devices.TiffDevice tif_device = new DraneZo.Devices.TiffDevice(resolution);

            // A document with no pages fails with -1 and no files are written.
            int count = pdfFile.Pages.Count;
            if (count == 0)
            {
                intResult = -1;
                return;
            }


            // Both ';' and ',' are accepted as separators here, because ';' is rewritten to ','
            // before parsing.
            List<int> pages = GetPage(pageRange.Replace(";", ","), count);

            // An empty or unparsable range renders every page from 1 to count.
            if (pages == null || pages.Count < 1)
            {
                pages = new List<int>();
                for (int m = 1; m <= count; m++)
                {
                    pages.Add(m);
                }
            }



            //转换页数统计
            for (int j = 0; j < pages.Count; j++)
            {
                int pageIndex = pages[j];
                var fileNameOut = string.Format("{0}_{1}", fileOutPath, pageIndex);
                var realPath = fileNameOut;
                var imgPath = "";
                switch (fileExt)
                {
                    case "bmp":
                        imgPath = fileNameOut + ".bmp";
                        realPath += ".bmp";
                        bmp_device.Process(pdfFile.Pages[pageIndex], imgPath);
                        break;
                    case "emf":
                        imgPath = fileNameOut + ".emf";
                        realPath += ".emf";
                        emf_device.Process(pdfFile.Pages[pageIndex], imgPath);
                        break;
                    case "gif":
                        imgPath = fileNameOut + ".gif";
                        realPath += ".gif";
                        gif_device.Process(pdfFile.Pages[pageIndex], imgPath);
                        break;
                    case "jpg":
                        imgPath = fileNameOut + ".jpg";
                        realPath += ".jpg";
                        jpg_device.Process(pdfFile.Pages[pageIndex], imgPath);
                        break;
                    case "png":
                        imgPath = fileNameOut + ".png";
                        realPath += ".png";
                        png_device.Process(pdfFile.Pages[pageIndex], imgPath);
                        break;
                    case "tif":
                        imgPath = fileNameOut + ".tif";
                        realPath += ".tif";
                        // The TIFF device takes a start page and an end page; passing the same
                        // page twice produces a single-page file.
                        tif_device.Process(pdfFile, pageIndex, pageIndex, imgPath);
                        break;
                    case "wmf":
                        imgPath = fileNameOut + ".wmf";
                        realPath += ".wmf";
                        // WMF goes through a temporary BMP that is converted with System.Drawing
                        // and then deleted. A failed delete is ignored and leaves the BMP behind.
                        bmp_device.Process(pdfFile.Pages[pageIndex], fileNameOut + ".bmp");
                        System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(fileNameOut + ".bmp");
                        bmp.Save(imgPath, System.Drawing.Imaging.ImageFormat.Wmf);
                        bmp.Dispose();
                        try
                        {
                            System.IO.File.Delete(fileNameOut + ".bmp");
                        }
                        catch
                        {
                        }
                        break;
                }
            }
            // Success is reported once the loop finishes, even if fileExt matched none of the
            // cases and no file was written.
            intResult = 0;
        }

        /// <summary>
        /// 根据需要转换页码范围得到所有需要的页码列表
        /// </summary>
        /// <param name="pageSet">pageSet:n1,n2,m1-m2,l1-l2,...（页码从大到小，中间没有空格，如果有空格返回null）被解析的页码表达式,n1格式解析为 n1-n1,其中小于等于0或者大于count的页码表达式将被忽略</param>
        /// <param name="count">count:文件总页数(可以用-1或者0表示页数未知)</param>
        /// <returns></returns>
        public static List<int> GetPage(string pageSet, int count)
        {
            // Null or empty input returns null rather than an empty list; callers treat that as
            // "all pages".
            if (string.IsNullOrEmpty(pageSet))
            {
                return null;
            }

            List<int> iResultList = new List<int>();
            try
            {
                // Parses comma-separated items in input order and drops duplicates. For example
                // GetPage("3,1-2,3", 5) returns [3,1,2].
                string[] strArg = pageSet.Split(',');
                for (int i = 0; i < strArg.Length; i++)
                {
                    var page = 0;
                    // A plain number is kept when count is -1 or the number is at most count. No
                    // lower bound is checked here, so callers check it themselves.
                    if (!strArg[i].Contains("-") && int.TryParse(strArg[i].Trim(), out page))
                    {
                        if ((count == -1 || page <= count) && !iResultList.Contains(page))
                        {
                            iResultList.Add(page);
                        }
                    }
                    else
                    {
                        var first = 0;
                        var last = 0;
                        // An item that is neither a number nor contains "-" has only one part
                        // here, so reading numList[1] throws and the whole call returns null.
                        var numList = strArg[i].Split('-');
                        int.TryParse(numList[0], out first);
                        int.TryParse(numList[1], out last);

                        // Reversed ranges are swapped, so "5-2" gives 2,3,4,5. An unparsable end
                        // becomes 0, so "3-x" gives 0..3, which the filter below reduces to 1,2,3.
                        if (first >= last)
                        {
                            var tmp = first;
                            first = last;
                            last = tmp;
                        }

                        for (int j = first; j <= last; j++)
                        {
                            // Range members must be at least 1 and no more than count, unless
                            // count is -1.
                            if (j > 0 && (j <= count || count == -1))
                            {
                                if (!iResultList.Contains(j))
                                {
                                    iResultList.Add(j);
                                }
                            }
                        }

                    }
                }
            }
            catch
            {
                return null;
            }

            return iResultList;

        }

        /// <summary>
        /// Loads the same license file for both DraneZo and ZenbeMex; if it fails, the
        /// libraries run unlicensed.
        /// </summary>
        public static void License()
        {
            try
            {
                // The license file is looked up in the application's base directory.
                string strAppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libssh.dll");
                DraneZo.License license = new DraneZo.License();
                license.SetLicense(strAppPath);
                ZenbeMex.License license1 = new ZenbeMex.License();
                license1.SetLicense(strAppPath);
            }
            catch (Exception)
            {
            }
        }
        #endregion




    }
}
