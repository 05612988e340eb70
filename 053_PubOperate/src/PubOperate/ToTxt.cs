/*
 * Extracts plain text from a PDF, presentation, Excel or Word input, writing one .txt file per
 * ';'-separated page group. The constructor opens the input through AsPoseFile, names each group's
 * output and gives it a slice of the 5–99 progress range. It then lets CToTXT pick a converter by
 * which document is present. PDF and presentation text is pulled page by page through WriteTXT
 * with TextAbsorber, and Excel sheets are saved as tab-separated text and concatenated. Word is
 * either saved whole or converted to PDF first. Progress, output paths and the file count are
 * written to the ini file at iniPath, and intResult becomes -1 on failure.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;
using DraneZo.Annotations;
using ZenbeMex;
using Aspose.Slides;
using Aspose.Cells;
using PubMethod;

namespace PubOperate
{
	public class ToTxt
    {

        /// <summary>
        /// Result read by the caller: 0 on success, -1 when the input cannot be opened or an
        /// exception is caught in the constructor or PDFtoTXT.
        /// </summary>
        public int intResult = 0;

        /// <summary>
        /// 文件转文本
        /// </summary>
        /// <param name="filesPath">格式为word、execl,ppt等的文件路径，相对路径相对于虚拟目录</param>
        /// <param name="outPath">输出目录</param>
        /// <param name="pageRange">页码范围</param>
        public ToTxt(string taskType, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, int progStart = 0, int progEnd = 100)
        {
            try
            {
                // A null range becomes one empty group covering the whole document; any other
                // range is first passed through Fpagenum.strMergeNum and then split on ';'.
                if (pageRange == null)
                {
                    pageRange = string.Empty;
                }
                else
                {
                    pageRange = Fpagenum.strMergeNum(pageRange, true);
                }
                bool blretc = false;
                AsPoseFile asPose = new AsPoseFile(filesPath, iniPath, filePwd, out blretc);
                if (blretc)
                {
                    string newFileName = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));

                    // Base path without extension; each group adds its own suffix and .txt.
                    string fileOutPath = Path.Combine(outPath, newFileName);

                    string[] pageFileExtArray = pageRange.Split(';');
                    for (int k = 0; k < pageFileExtArray.Length; k++)
                    {
                        string fileOutPathTmp = string.Empty;
                        // With several groups the group text becomes part of the name, e.g. base a
                        // and groups "1-2;5" give a_1-2.txt and a_5.txt. A single group, even one
                        // with a range, gives a.txt.
                        if (pageFileExtArray.Length > 1)
                        {
                            fileOutPathTmp = fileOutPath + "_" + pageFileExtArray[k] + ".txt";
                        }
                        else
                        {
                            fileOutPathTmp = fileOutPath + ".txt";
                        }
                        //--04判断输出的文件是否已经被使用，如果被使用，重新命名输出目录
                        if (System.IO.File.Exists(fileOutPathTmp))
                        {
                            // An existing file is kept and a suffix from 1000 to 9998 is added,
                            // e.g. a.txt becomes a_4821.txt.
                            Random ran = new System.Random();
                            int RandKey = ran.Next(1000, 9999);
                            fileOutPathTmp = Path.Combine(Path.GetDirectoryName(fileOutPathTmp), Path.GetFileNameWithoutExtension(fileOutPathTmp) + "_" + RandKey.ToString() + Path.GetExtension(fileOutPathTmp));
                        }

                        // 95 points are split evenly after a 5 percent start, e.g. two groups give
                        // 5–52 and 52–99. One group would end at 100 and is clamped to 99, so 100
                        // is written only after cleanup.
                        progStart = (95 / pageFileExtArray.Length) * k + 5;
                        progEnd = (95 / pageFileExtArray.Length) * (k + 1) + 5;
                        if (progEnd >= 100)
                            progEnd = 99;
                        CToTXT(asPose.pdfFile, asPose.wordFile, asPose.excelFile, asPose.pptFile,taskType, fileOutPathTmp, pageFileExtArray[k], iniPath, tempFolder, fileExt, filePwd, progStart, progEnd);

                        // Records the path under outputfiles/file_k even if the converter wrote
                        // nothing for this group.
                        iniHelp.Write(iniPath, "outputfiles", "file_" + k, fileOutPathTmp);

                    }
                    // Disposal errors are swallowed so that finished output is not reported as a
                    // failure.
                    try
                    {
                        if (asPose.pdfFile != null)
                        {
                            asPose.pdfFile.FreeMemory();
                            asPose.pdfFile.Dispose();
                        }
                        if (asPose.pptFile != null)
                            asPose.pptFile.Dispose();
                        if (asPose.excelFile != null)
                            asPose.excelFile.Dispose();

                    }
                    catch
                    {

                    }
                    iniHelp.Write(iniPath, "outputfiles", "filecount", pageFileExtArray.Length.ToString());
                    iniHelp.Write(iniPath, "progress", "progress", "100");
                }
                else
                {
                    intResult = -1;
                }


            }
            catch (Exception ex)
            {
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOTEXT：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
                intResult = -1;

            }
            // Runs on both success and failure.
            pubMethod.memoryDispose(this);
        }
        /// <summary>
        /// 文件转文本
        /// </summary>
        private void CToTXT(DraneZo.Document pdfFile, ZenbeMex.Document wordFile, Workbook excelFile, Presentation pptFile, string taskType, string fileOutPath
            , string pageRange, string iniPath, string tempFname, string fileExt, string filePwd, int progStart = 0, int progEnd = 100)
        {
            // The first document present wins, in the order PDF, presentation, Excel, Word; with
            // none present nothing is written for the group.
            if (pdfFile != null)
            {
                PDFtoTXT(pdfFile, fileOutPath, pageRange, iniPath, tempFname, progStart, progEnd);
            }
            else if (pptFile != null)
            {
                PPTtoTXT(pptFile, fileOutPath, pageRange, iniPath, tempFname,fileExt,filePwd, progStart, progEnd);
            }
            else if (excelFile != null)
            {
                EXCELtoTXT(excelFile, fileOutPath, pageRange, iniPath, tempFname,fileExt, filePwd, progStart, progEnd);
            }
            else if (wordFile != null)
            {
                WORDtoTXT(wordFile,taskType, fileOutPath, pageRange, tempFname, iniPath,fileExt, filePwd, progStart, progEnd);
            }

        }

        /// <summary>
        /// 将pdf转换为文本文件
        /// </summary>
        /// <param name="PdfFile">pdf文件</param>
        /// <param name="fileOutPath">文件输出路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="iniPath">ini文件路径</param>
        /// <param name="tempFname">临时文件夹名称</param>
        /// <param name="progStart">起始进度；默认为0</param>
        /// <param name="progEnd">结束进度，默认100</param>
        protected void PDFtoTXT(DraneZo.Document PdfFile, string fileOutPath, string pageRange, string iniPath, string tempFname, int progStart = 0, int progEnd = 100)
        {
        

            // An empty PDF returns before the text file is created.
            int pageCount = PdfFile.Pages.Count;
            if (pageCount == 0)
            {
                return;
            }
            List<int> pageArray = Fpagenum.GetPage(pageRange, pageCount);
            try
            {

                // With no selection, documents over 10 pages go through WriteTXT for per-page
                // progress. Shorter ones are read in one TextAbsorber pass over all pages and
                // written with no intermediate progress.
                if (pageArray == null || pageArray.Count < 1)  //文档全部转换
               {
                    if (PdfFile.Pages.Count > 10)
                    {
                        pageArray = new List<int>();
                        for (int i = 1; i <= PdfFile.Pages.Count; i++)
                        {
                            pageArray.Add(i);
                        }
                        WriteTXT(PdfFile, fileOutPath, pageArray,  iniPath, tempFname, progStart, progEnd);
                        PdfFile.FreeMemory();
                        // The PDF stays open here because later groups still use the same document
                        // object.
                    }
                    else
                    {
                        DraneZo.Text.TextAbsorber textAbsorber = new TextAbsorber();
                        PdfFile.Pages.Accept(textAbsorber);
                        string text = textAbsorber.Text;
                        // StreamWriter creates fileOutPath or overwrites it, and the whole text
                        // goes in as one line write.
                        System.IO.StreamWriter txt = new System.IO.StreamWriter(fileOutPath);
                        txt.WriteLine(text);
                        txt.Close();
                        txt.Dispose();
                        PdfFile.FreeMemory();
                    }
                }
                else
                {
                    if (pageArray == null || pageArray.Count < 1)  //文档全部转换
                   {
                        pageArray = new List<int>();
                        for (int i = 1; i <= pageCount; i++)
                        {
                            pageArray.Add(i);
                        }

                    }
                    

                    // A non-empty selection is written in the order Fpagenum.GetPage returned it.
                    WriteTXT(PdfFile, fileOutPath,  pageArray, iniPath, tempFname, progStart, progEnd);
                    PdfFile.FreeMemory();

                }
                // progEnd is written only when no exception occurred. On failure the catch logs,
                // sets intResult to -1 and returns, and the constructor loop moves on to the next
                // group.
                iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
                pubMethod.memoryDispose(this);
            }
            catch (Exception ex)
            {
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：图片转pdf发生错误：{1}||{2}||{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace,ex.Source));
                intResult = -1;
                return;
            }            
        }


        /// <summary>
        /// 将ppt转换为文本文件
        /// </summary>
        /// <param name="pptFile">ppt文件</param>
        /// <param name="fileOutPath">文件输出路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="iniPath">ini文件路径</param>
        /// <param name="tempFname">临时文件夹名称</param>
        /// <param name="progStart">起始进度；默认为0</param>
        /// <param name="progEnd">结束进度，默认100</param>
        protected void PPTtoTXT(Presentation pptFile, string fileOutPath, string pageRange, string iniPath, string tempFname,string fileExt,string filePwd, int progStart = 0, int progEnd = 100)
        {
            // Page numbers are resolved against the slide count. The presentation is then saved as
            // PDF into memory, and the same numbers are used as page numbers of that PDF.
            int pageCount = pptFile.Slides.Count;
            List<int> pageArray = Fpagenum.GetPage(pageRange, pageCount);
            //获取pdf文件内容;
            System.IO.MemoryStream imgStream = new MemoryStream();
            pptFile.Save(imgStream, Aspose.Slides.Export.SaveFormat.Pdf);
            DraneZo.Document outFile = new DraneZo.Document(imgStream);
            imgStream.Flush();
            // No selection means every slide number 1..pageCount.
            if (pageArray == null || pageArray.Count < 1)
            {
                pageArray = new List<int>();
                for (int i = 1; i <= pageCount; i++)
                {
                    pageArray.Add(i);
                }
            }
            WriteTXT(outFile, fileOutPath, pageArray, iniPath, tempFname,  progStart, progEnd);
            outFile.FreeMemory();
            outFile.Dispose();
                        
            // The stream is closed only after outFile, which was created over it, has been
            // disposed.
            imgStream.Close();
            imgStream.Dispose();
        }
        /// <summary>
        /// 将excel转换为文本文件
        /// </summary>
        /// <param name="excelFile">excel文件</param>
        /// <param name="fileOutPath">文件输出路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="iniPath">ini文件路径</param>
        /// <param name="tempFname">临时文件夹名称</param>
        /// <param name="progStart">起始进度；默认为0</param>
        /// <param name="progEnd">结束进度，默认100</param>
        protected void EXCELtoTXT(Workbook excelFile, string fileOutPath, string pageRange, string iniPath, string tempFname,string fileExt,string filePwd, int progStart = 0, int progEnd = 100)
        {


            // Accumulates the text bytes of every selected sheet in selection order.
            byte[] bTemp = new byte[0];
            Aspose.Cells.TxtSaveOptions tSaveOptions = new Aspose.Cells.TxtSaveOptions();
            // Cells in a row are separated by tabs in the text output.
            tSaveOptions.Separator = '\t';
            int sheetCount = excelFile.Worksheets.Count;
            // A workbook without sheets returns before any file is written.
            if (sheetCount == 0)
            {
                return;
            }
            // Here the range numbers are 1-based sheet numbers, not printed pages.
            List<int> pageArray = Fpagenum.GetPage(pageRange, sheetCount);
            DraneZo.Text.TextAbsorber txtAbsorber = new TextAbsorber();

            if (pageArray == null || pageArray.Count < 1)
            {
                pageArray = new List<int>();
                for (int i = 1; i <= sheetCount; i++)
                {
                    pageArray.Add(i);
                }
            }

            for (int i = 0; i < pageArray.Count; i++)
            {

                System.IO.MemoryStream imgStream = new MemoryStream();
                // Setting the active sheet before each save makes each text save produce that
                // sheet.
                excelFile.Worksheets.ActiveSheetIndex = pageArray[i] - 1;
                excelFile.Save(imgStream, tSaveOptions);

                imgStream.Position = 0;//从流的开始位置读出
                byte[] bImg = imgStream.ToArray();
                imgStream.Close();
                imgStream.Dispose();
                // Appends the new bytes after the old ones, e.g. 100 bytes from the first sheet
                // plus 50 from the second give a 150-byte array.
                byte[] bTempNew = new byte[bTemp.Length + bImg.Length];
                System.Array.Copy(bTemp, 0, bTempNew, 0, bTemp.Length);
                System.Array.Copy(bImg, 0, bTempNew, bTemp.Length, bImg.Length);
                bTemp = bTempNew;

                // Linear progress over the sheets: with start 5, end 99 and 3 sheets, (1*94)/3 =
                // 31 gives 36, then 67, then 99.
                iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * (progEnd - progStart) / pageArray.Count) + progStart).ToString());

            }
            // The combined text is written in one call, replacing any existing file.
            System.IO.File.WriteAllBytes(fileOutPath, bTemp);
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
        }
        /// <summary>
        /// 将Word转换为文本
        /// </summary>
        /// <param name="wordFile">word文件</param>
        /// <param name="fileOutPath">文件输出路径</param>
        /// <param name="pageRange">页码范围</param>
        /// <param name="iniPath">ini文件路径</param>
        /// <param name="tempFname">临时文件夹名称</param>
        /// <param name="progStart">起始进度；默认为0</param>
        /// <param name="progEnd">结束进度，默认100</param>
        protected void WORDtoTXT(ZenbeMex.Document wordFile,string taskType, string fileOutPath, string pageRange, string tempFname, string iniPath, string fileExt, string filePwd, int progStart = 0, int progEnd = 100)
        {
          
            int pageCount = wordFile.PageCount;
            List<int> pageArray = Fpagenum.GetPage(pageRange, pageCount);
            // With no selection the whole document is saved straight to fileOutPath.
            if (pageArray == null || pageArray.Count < 1)
            {
                wordFile.Save(fileOutPath);
            }
            else
            {
                // A selection is applied by converting to PDF through ToPdf with pageRange, which
                // uses the first half of the progress slice.
                int progMid =  progStart + (progEnd - progStart) / 2;
                ToPdf toPdf = new ToPdf();
                toPdf.WORDtoPDF(taskType, wordFile, fileOutPath, iniPath, pageRange, tempFname,fileExt,filePwd, progStart, progMid);
                DraneZo.Document  pdfFile = toPdf.pdfoutFile;
                iniHelp.Write(iniPath, "progress", "progress", progMid.ToString());


                // Every page of the converted PDF is taken, since the range was already given to
                // ToPdf.
                pageArray = new List<int>();
                for (int i = 1; i <= pdfFile.Pages.Count; i++)
                {
                    pageArray.Add(i);
                }
                progStart = progMid;
                WriteTXT(pdfFile, fileOutPath,  pageArray, iniPath, tempFname, progStart, progEnd);

            }
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
            
        }

        /// <summary>
        /// 将经过筛选的pdf页作为数组参数传入
        /// </summary>
        /// <param name="PdfFile">pdf文件</param>
        /// <param name="outPath">输出文件路径</param>
        /// <param name="pageRange">页码数组</param>
        /// <param name="iniPath">ini文件路径</param>
        /// <param name="tempFname">临时文件夹名称</param>
        /// <param name="progStart">起始进度；默认为0</param>
        /// <param name="progEnd">结束进度，默认100</param>
        protected void WriteTXT(DraneZo.Document PdfFile, string outPath,  List<int> pageRange,
            string iniPath, string tempFname, int progStart = 0, int progEnd = 100)
        {
            // Creates or overwrites outPath; each page's text is followed by a line break.
            TextWriter txt = new StreamWriter(outPath);
            for (int i = 0; i < pageRange.Count; i++)
            {
                try
                {
                    DraneZo.Text.TextAbsorber textAbsorber = new TextAbsorber();
                    // Values in the list are used directly as Pages indexes, so callers pass
                    // 1-based page numbers.
                    PdfFile.Pages[pageRange[i]].Accept(textAbsorber);
                    txt.WriteLine(textAbsorber.Text);
                }
                catch
                {
                    // A page that fails is skipped without its progress step; the next successful
                    // page catches up, because the value is derived from i.
                    continue;
                }
                // Progress for page i+1 of n, e.g. start 52, end 99 and 4 pages give 63, 75, 87,
                // 99.
                iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * (progEnd - progStart) / pageRange.Count) + progStart).ToString());
            }
            txt.Close();
            txt.Dispose();
            // Ensures progEnd is reported even when the last pages failed.
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
        }
    }

}
