/*
 * Converts a PDF, or a Word, Excel or PowerPoint file that is first turned into PDF, into Excel
 * workbooks, with one workbook for each ';'-separated page range, and reports progress and output
 * paths through an ini file. The constructor drives the job: it opens the source through
 * AsPoseFile, splits the range list, picks each output name and progress window, and hands a PDF
 * plus a page list to CToexcel. CToexcel turns pages into sheets one at a time, saves them in
 * batches of 50 into GUID-named temporary files, then merges those files into the final workbook,
 * either one sheet per page or everything on one sheet. GetImgByPdf and AddImgToExcel place each
 * page's stamp and resource images onto that page's sheet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PubMethod;
using DraneZo;
using Aspose.Cells;

namespace PubOperate
{
    /// <summary>
    /// PDF转excel类
    /// </summary>
    public class ToExcel
    {
        /// <summary>
        /// Stays 0 on success and is set to -1 when the source cannot be opened or an exception
        /// escapes the constructor.
        /// </summary>
        public int intResult = 0;

        /// <summary>
        /// Each ';'-separated part of pageRange produces its own output file. The incoming
        /// progStart is used only for the first progress write; both progStart and progEnd are
        /// recomputed for each range.
        /// </summary>
        public ToExcel(string taskType, string filesPath, string outPath, string iniPath, string pageRange, 
            string tempFolder, string fileExt, string filePwd, string oneSheet,int progStart=5,int progEnd=100)
        {
            try
            {
                // A null range is treated as empty, which splits into a single empty range and so
                // yields one output file with no range suffix.
                if (pageRange == null)//分割页码
                {
                    pageRange = string.Empty;
                }
                bool isOK = false;
                // isOK reports whether the source opened. The branches below test pptFile,
                // wordFile and excelFile in that order, and otherwise use pdfFile.
                AsPoseFile docFileus = new AsPoseFile(filesPath, iniPath, filePwd, out isOK);
                iniHelp.Write(iniPath, "progress", "progress", progStart.ToString(), "");
                if (isOK)
                {
                    string fileName = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                    string[] pageNum = pageRange.Split(';');
                    string fileNOExt = Path.Combine(outPath, fileName);
                    string firstFile = null;
                    for (int i = 0; i < pageNum.Length; i++)
                    {
                        string file2 = string.Empty;
                        // With several ranges each file gets the range text as a suffix, e.g.
                        // 'report_1-3.xlsx' for range '1-3' and extension 'xlsx'; a single range
                        // gives 'report.xlsx'.
                        if (pageNum.Length > 1)
                        {
                            file2 = fileNOExt + "_" + pageNum[i] + "." + fileExt;
                        }
                        else
                        { file2 = fileNOExt + "." + fileExt; }

                        // An existing file is not overwritten: a random number from 1000 to 9998
                        // is appended instead, e.g. 'report_4821.xlsx', and the new name is not
                        // checked again.
                        if (File.Exists(file2))
                        {
                            Random getRandom = new Random();
                            int intnumber = getRandom.Next(1000, 9999);
                            file2 = Path.Combine(Path.GetDirectoryName(file2),
                                Path.GetFileNameWithoutExtension(file2) + "_" + intnumber.ToString() + Path.GetExtension(file2));
                        }
                        if (i == 0) { firstFile = file2; }
                        // Integer division splits the 95 points after the first 5 evenly. With 3
                        // ranges each gets 31, giving 5–36, 36–67 and 67–98; with one range the
                        // end of 100 is clamped to 99, so 100 is written only when everything has
                        // finished.
                        progStart = 95 / pageNum.Length * i + 5;
                        progEnd = 95 / pageNum.Length * (i + 1) + 5;
                        if (progEnd >= 100) { progEnd = 99; }
                        // Office sources spend the first half of the window converting the range
                        // to PDF, then the second half turning every page of that PDF into Excel,
                        // because the range was already applied during conversion.
                        if (docFileus.pptFile != null)
                        {
                            ToPdf toPdf = new ToPdf();
                            toPdf.PPTtoPDF(taskType, docFileus.pptFile,string.Empty, iniPath, pageNum[i], tempFolder, fileExt, filePwd, progStart,progStart+(progEnd-progStart)/2, 0, null, "0");
                            // Page numbers start at 1, so a 4-page result gives the list 1,2,3,4.
                            int pageSum = toPdf.pdfoutFile.Pages.Count;
                            List<int> pageList = new List<int>();
                            for (int p = 1; p <= pageSum; p++)
                            {
                                pageList.Add(p);
                            }
                            iniHelp.Write(iniPath, "progress", "progress", (progStart + (progEnd - progStart) / 2).ToString(), "");
                            CToexcel(toPdf.pdfoutFile, file2, iniPath, pageList, tempFolder, oneSheet,progStart + (progEnd - progStart) / 2,progEnd);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                            iniHelp.Write(iniPath, "outputfiles", "file_" + i.ToString(), file2, "");
                        }
                        else if (docFileus.wordFile != null)
                        {
                            // Same two-half flow as the presentation branch, applied to a Word
                            // source.
                            ToPdf toPdf = new ToPdf();
                            toPdf.WORDtoPDF(taskType, docFileus.wordFile,string.Empty, iniPath, pageNum[i], tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2, 0, null, "0");
                            int pageSum = toPdf.pdfoutFile.Pages.Count;
                            List<int> pageList = new List<int>();
                            for (int p = 1; p <= pageSum; p++)
                            {
                                pageList.Add(p);
                            }
                            iniHelp.Write(iniPath, "progress", "progress", (progStart + (progEnd - progStart) / 2).ToString(), "");
                            CToexcel(toPdf.pdfoutFile, file2, iniPath, pageList, tempFolder, oneSheet, progStart + (progEnd - progStart) / 2, progEnd);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                            iniHelp.Write(iniPath, "outputfiles", "file_" + i.ToString(), file2, "");
                        }
                        else if (docFileus.excelFile != null)
                        {
                            // Same two-half flow for an Excel source, with two extra flag
                            // arguments passed to EXCELtoPDF.
                            ToPdf toPdf = new ToPdf();
                            toPdf.EXCELtoPDF(taskType, docFileus.excelFile, string.Empty, iniPath, pageNum[i], tempFolder, fileExt, filePwd, progStart,
                                progStart + (progEnd - progStart) / 2,0,null,"1","0");
                            int pageSum = toPdf.pdfoutFile.Pages.Count;
                            List<int> pageList = new List<int>();
                            for (int p = 1; p <= pageSum; p++)
                            {
                                pageList.Add(p);
                            }
                            iniHelp.Write(iniPath, "progress", "progress", (progStart + (progEnd - progStart) / 2).ToString(), "");
                            CToexcel(toPdf.pdfoutFile, file2, iniPath, pageList, tempFolder, oneSheet, progStart + (progEnd - progStart) / 2, progEnd);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                            iniHelp.Write(iniPath, "outputfiles", "file_" + i.ToString(), file2, "");
                        }
                        else
                        {
                            int sum = docFileus.pdfFile.Pages.Count;//循环次数
                            // A PDF source is converted directly over the whole window; when
                            // GetPage returns null or an empty list for the range, every page is
                            // used instead.
                            List<int> pageLists = Fpagenum.GetPage(pageNum[i], docFileus.pdfFile.Pages.Count);//页码列表
                            if (pageLists == null || pageLists.Count < 1)
                            {
                                pageLists = new List<int>();
                                for (int m = 1; m <= sum; m++)
                                {
                                    pageLists.Add(m);
                                }
                            }
                            CToexcel(docFileus.pdfFile, file2, iniPath, pageLists, tempFolder, oneSheet, progStart, progEnd);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");
                            iniHelp.Write(iniPath, "outputfiles", "file_" + i.ToString(), file2, "");
                        }
                    }
                    // Restores file_0 to the first output, because every CToexcel call writes its
                    // own path to file_0.
                    if (firstFile != null) { iniHelp.Write(iniPath, "outputfiles", "file_0", firstFile, ""); }
                    // filecount is the number of ranges, matching the file_0 to file_n-1 keys
                    // written in the loop.
                    iniHelp.Write(iniPath, "outputfiles", "filecount", pageNum.Length.ToString(), "");
                    // Disposal errors are swallowed so the final 100% progress entry is still
                    // written.
                    try
                    {
                        if (docFileus.pdfFile != null)
                        {
                            docFileus.pdfFile.FreeMemory();
                            docFileus.pdfFile.Dispose();
                        }
                        if (docFileus.pptFile != null)
                        {
                            docFileus.pptFile.Dispose();
                        }
                        if (docFileus.excelFile != null)
                        {
                            docFileus.excelFile.Dispose();
                        }
                    }
                    catch { }
                    iniHelp.Write(iniPath, "progress", "progress", "100", "");
                }
                else
                {
                    intResult = -1;
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening, converting or saving is logged to errlog.txt beside
                // the executable and ends the whole job with -1; files already written for earlier
                // ranges stay on disk.
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：图片转pdf发生错误：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
                intResult = -1;
            }
            pubMethod.memoryDispose(this);
        }

        ///  <summary>
        ///  把pdf转换为xls格式二
        ///  </summary>
        /// <param name="outPath">输出文件路径</param>
        ///  <param name="iniPath">进度记录路径</param>
        /// <param name="tempFolder">文件临时目录</param>
        /// <param name="oneSheet">合并工作薄 1合并，0不合并</param>
        public void CToexcel(Document pdfFile, string outPath, string iniPath, List<int> pageList, string tempFolder,string oneSheet,
            int progStart = 5, int progEnd = 100)
        {

            // Works in two phases. First, each page becomes one sheet of a temporary .xls in
            // tempFolder, 50 pages per file. Then all temporary files are merged into outPath and
            // deleted. These save options apply to the per-page PDF-to-Excel save.
            ExcelSaveOptions excelsaveoption = new ExcelSaveOptions();
            excelsaveoption.UniformWorksheets = true;//是否统一工作簿
            excelsaveoption.MinimizeTheNumberOfWorksheets = false;//是否最少生成工作簿
            int j = 50;//每j页保存一次
            // Number of batches, rounded up: 120 pages give 3 batches of 50, 50 and 20. An empty
            // list still yields one batch, so one temporary file and the output are always
            // produced.
            int jj = (int)Math.Ceiling((double)pageList.Count / j);
            if (jj == 0)
            {
                jj = 1;
            }
            // A fresh GUID prefix keeps this call's temporary files apart from those of other
            // calls that use the same folder.
            string tempPrex = string.Format("temp{0:N}_", Guid.NewGuid());
            if (!Directory.Exists(tempFolder)) { Directory.CreateDirectory(tempFolder); }
            // The last 4 points of the window are held back for the merge phase. For example,
            // 52–99 gives a span of 47, of which 43 are used for page progress and 4 are reserved;
            // a span under 4 is reserved entirely and page progress gets no share.
            int progSpan = progEnd - progStart;
            int progReserve = 4;
            if (progSpan < 4)
            {
                progReserve = progSpan;
                progSpan = 0;
            }
            else
            {
                progSpan -= 4;
            }
            #region
            for (int i = 1; i <= jj; i++)
            {
                Workbook workbook = new Workbook();
                workbook.Worksheets.Clear();
                // Each batch writes to '<prefix><batch>.xls', the same name the merge phase reads
                // back.
                FileStream fs = new FileStream(Path.Combine(tempFolder, string.Format("{0}{1}.xls", tempPrex, i)), FileMode.OpenOrCreate, FileAccess.ReadWrite);
                try
                {
                // Batch i covers list positions from (i-1)*50 up to but not including min(i*50,
                // count); batch 3 of 120 pages covers positions 100–119. For an empty list
                // batchEnd is forced to 1, so position 0 is attempted, fails, and leaves one
                // unnamed sheet via the catch below.
                int batchStart = (i - 1) * j;
                int batchEnd = (i * j > pageList.Count ? pageList.Count : i * j);
                if (batchEnd == 0)
                {
                    batchEnd = 1;
                }
                for (int j1 = batchStart; j1 < batchEnd; j1++)
                {
                    // Each page is added to its own one-page document and saved to Excel in
                    // memory, so every page converts separately and its sheet can be renamed and
                    // copied.
                    Document msdoc = new Document();
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    try
                    {
                        Page pg = pdfFile.Pages[pageList[j1]];
                        msdoc.Pages.Add(pg);
                        msdoc.Save(stream, excelsaveoption);
                        Workbook wb1 = new Workbook(stream);
                        // Page 1 is the only page of msdoc; GetImgByPdf places that page's images
                        // onto the converted sheet.
                        GetImgByPdf(msdoc, wb1, 1);
                        workbook.Worksheets.Add(pageList[j1].ToString());
                        // The new sheet's index within this batch equals j1 minus the batch start,
                        // because exactly one sheet is added per position, in order.
                        workbook.Worksheets[j1 - (i - 1) * j].Copy(wb1.Worksheets[0]);
                        wb1.Dispose();
                        pg.FreeMemory();
                        pg.Dispose();
                    }
                    catch
                    {
                        // On failure, adds an empty sheet named after the page (unnamed when there
                        // is no such page) unless one was already added, so later sheet positions
                        // stay aligned with their pages.
                        if (workbook.Worksheets.Count < j1 - batchStart + 1)
                        {
                            if (j1 < pageList.Count) { workbook.Worksheets.Add(pageList[j1].ToString()); }
                            else { workbook.Worksheets.Add(); }
                        }
                    }
                    msdoc.FreeMemory();
                    msdoc.Dispose();
                    stream.Close();
                    stream.Dispose();
                    // Progress rises with the list position. With 100 pages, a usable span of 43
                    // and a start of 52, position 25 writes 25*38/100+52 = 61.
                    iniHelp.Write(iniPath, "progress", "progress", (j1 * (progSpan - progReserve - 1) / Math.Max(pageList.Count, 1) + progStart).ToString(), "");
                }
                // The workbook is saved even when every page failed, so the merge phase finds one
                // file for each batch.
                workbook.Save(fs, Aspose.Cells.SaveFormat.Auto);
                }
                finally
                {
                fs.Close();
                fs.Dispose();
                }
            }
            #endregion
            // Marks the end of page conversion, e.g. 52+43-4 = 91, leaving the reserved points for
            // merging.
            iniHelp.Write(iniPath, "progress", "progress", (progStart + progSpan - progReserve).ToString(), "");
                #region 处理多个文件的情况
                //读取所有文件
                Workbook workbook2 = new Workbook();
                // lastRow counts the rows already pasted into the single merged sheet, so each
                // page's cells go below those of the previous page.
                workbook2.Worksheets.Clear();int lastRow = 0;
                Worksheet workSheet1 = null;
                for (int i = 1; i <= jj; i++)
                {
                    string file2 = Path.Combine(tempFolder, string.Format("{0}{1}.xls", tempPrex, i));
                    FileStream fs = new FileStream(file2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); ;
                    Workbook workbook1 = new Workbook(fs);
                    for (int j1 = 0; j1 < workbook1.Worksheets.Count; j1++)
                    {
                        // With oneSheet '1', the displayed range of every page sheet is pasted
                        // into one sheet. A first sheet of 30 rows fills rows 0–29; a next sheet
                        // starting at row 0 with 20 rows lands at rows 30–49, leaving lastRow at
                        // 50.
                        if (oneSheet == "1")
                        {
                            if (workSheet1 == null)
                            {
                                workbook2.Worksheets.Add();
                                workSheet1 = workbook2.Worksheets[0];
                            }
                            Range sourceRange1 = workbook1.Worksheets[j1].Cells.MaxDisplayRange;
                            Range sourceRange = workSheet1.Cells.CreateRange(sourceRange1.FirstRow + lastRow, sourceRange1.FirstColumn,
                                sourceRange1.RowCount, sourceRange1.ColumnCount);
                            PasteOptions op = new PasteOptions();

                            op.PasteType = PasteType.All;
                            // Blank source cells do not overwrite target cells, and hidden cells
                            // are not copied.
                            op.SkipBlanks = true;
                            op.OnlyVisibleCells = true;
                            sourceRange.Copy(sourceRange1, op);
                            lastRow = sourceRange1.RowCount + lastRow;
                        }
                        else
                        {
                            // Otherwise each page sheet is copied into a new sheet of the same
                            // name, which is the page number given to it in the first phase.
                            string sheetname1 = workbook1.Worksheets[j1].Name;
                            workbook2.Worksheets.Add(sheetname1);
                            workbook2.Worksheets[sheetname1].Copy(workbook1.Worksheets[j1]);
                        }
                    }
                    fs.Close();
                    fs.Dispose();
                    workbook1.Dispose();
                    //删除临时文件
                    if (File.Exists(file2))
                    {
                        // Each temporary file is removed once its sheets have been copied into the
                        // merged workbook.
                        File.Delete(file2);
                    }
                }
                #endregion
            
            workbook2.Save(outPath);
            // Records this output as file_0; when several ranges are converted, the constructor
            // rewrites file_0 afterwards.
            iniHelp.Write(iniPath, "outputfiles", "file_0", outPath, "");
            pubMethod.memoryDispose(this);
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");

        }

        /// <summary>
        /// 把图片放入excel文件，并设置单元宽度和高度，保存excel文件
        /// </summary>
        /// <param name="excelFile">Excel文档</param>
        /// <param name="ImgStream">图片流</param>
        /// <param name="nMaxColWidth">单元最大宽度</param>
        protected void AddImgToExcel(Workbook excelFile, Stream ImgStream, int nImgWidth, int nImgHeight, ref int nMaxColWidth)
        {
            // Fits the image into a 600×300-pixel box with one percentage for both sides, so its
            // aspect ratio is kept; images that already fit stay at 100%. A tall 400×600 image
            // scales by height: 300/600*100 = 50%.
            double nColWidth = 600;
            double nRowHeight = 300;
            double nRate = 100;
            double w = nRate;
            double h = nRate;
            w = h = nRate;
            //调整图片显示比例
            if (nImgWidth > nColWidth || nImgHeight > nRowHeight)
            {
                // The ratio is computed in floating point. For example, 900x400 gives 2.25, which
                // is above 2.0, so it scales by width: 600/900*100 = 66.7%.
                if ((double)nImgWidth / nImgHeight > nColWidth / nRowHeight)
                {
                    w = h = nColWidth / nImgWidth * nRate;
                }
                else
                {
                    w = h = nRowHeight / nImgHeight * nRate;
                }
            }
            // The picture goes into column 0 at the row count of the displayed range, stepping
            // back one row when that count is 1 or the sheet already holds pictures.
            int rowIndex = excelFile.Worksheets[0].Cells.MaxDisplayRange.RowCount;
            if (1 == rowIndex || excelFile.Worksheets[0].Pictures.Count > 0)
            {
                rowIndex -= 1; //防止前面的图片被覆盖
            }

            // The percentages are truncated to whole numbers, so 66.7% becomes 66.
            excelFile.Worksheets[0].Pictures.Add(rowIndex, 0, ImgStream, (int)w, (int)h);
            if (excelFile.Worksheets[0].Pictures.Count > 0)
            {
                Aspose.Cells.Drawing.Picture picture = excelFile.Worksheets[0].Pictures[excelFile.Worksheets[0].Pictures.Count - 1];
                // The row is resized to the picture's height and column 0 to the widest picture
                // seen so far; nMaxColWidth carries that width between calls, so a narrower image
                // never shrinks the column.
                excelFile.Worksheets[0].Cells.SetRowHeightPixel(rowIndex, picture.Height);
                if (nMaxColWidth < picture.Width)
                {
                    nMaxColWidth = picture.Width;
                }
                excelFile.Worksheets[0].Cells.SetColumnWidthPixel(0, nMaxColWidth);
            }
        }

        /// <summary>
        /// 把图片放入excel文件，并设置单元宽度和高度，保存excel文件
        /// </summary>
        /// <param name="pdfFile">pdf文档</param>
        /// <param name="excelFile">excel文档</param>
        /// <param name="page">pdf页面索引</param>
        protected void GetImgByPdf(Document pdfFile, Workbook excelFile, int page)
        {
            // Stops early when the workbook has no sheets or the document has no pages. page is a
            // 1-based index, and only sheet 0 receives images.
            if (excelFile.Worksheets.Count == 0 || pdfFile.Pages.Count == 0)
            {
                return;
            }
            // Shared by the stamp and image loops, so column 0 ends up as wide as the widest
            // picture on the page.
            int nMaxColWidth = 0;
            #region 图章

            if (pdfFile.Pages[page].Annotations != null && pdfFile.Pages[page].Annotations.Count > 0)
            {

                int nAnnotationCount = pdfFile.Pages[page].Annotations.Count;
                // Annotation indexes run from 1. Anything that is not a stamp with an image is
                // skipped, and a failing item is ignored so the remaining items are still added.
                for (int nAnnotation = 1; nAnnotation <= nAnnotationCount; nAnnotation++)
                {
                    try
                    {
                        DraneZo.Annotations.StampAnnotation annoImg = pdfFile.Pages[page].Annotations[nAnnotation] as DraneZo.Annotations.StampAnnotation;
                        if (annoImg == null || annoImg.Image == null) { continue; }
                        // The image is decoded only to read its pixel size for scaling.
                        System.Drawing.Image img = System.Drawing.Image.FromStream(annoImg.Image);
                        AddImgToExcel(excelFile, annoImg.Image, img.Width, img.Height, ref nMaxColWidth);
                        img.Dispose();
                    }
                    catch { }

                }
            }
            #endregion
            #region 图片
            // Every image in the page resources is re-encoded as JPEG in memory before being
            // added, using the image's own width and height for scaling.
            if (pdfFile.Pages[page].Resources.Images != null && pdfFile.Pages[page].Resources.Images.Count > 0)
            {
                DraneZo.XImageCollection images = pdfFile.Pages[page].Resources.Images;
                for (int ii = 1; ii <= images.Count; ii++)
                {
                    try
                    {
                        DraneZo.XImage image = images[ii];
                        System.IO.MemoryStream ImgStream = new System.IO.MemoryStream();
                        image.Save(ImgStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        AddImgToExcel(excelFile, ImgStream, image.Width, image.Height, ref nMaxColWidth);
                        ImgStream.Close();
                        ImgStream.Dispose();
                    }
                    catch { }
                }
            }
            #endregion
        }
    }
}
