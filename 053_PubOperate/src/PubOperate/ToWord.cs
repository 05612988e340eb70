/*
 * Converts one input file into Word-format output, one document per semicolon-separated page
 * range, reporting progress and output paths by writing to an INI file. The constructor does all
 * the work: it opens the input through AsPoseFile, picks the branch for whichever of its pptFile,
 * excelFile, wordFile or pdfFile is set, and non-PDF inputs are first turned into a PDF through
 * ToPdf. CwordPage then converts that PDF: pages are split into temporary 50-page PDFs, each page
 * is converted separately, the results are merged into one document, and an optional watermark
 * document is appended. The INI "progress" key rises from 5 to 100 across all ranges, with each
 * range given its own slice.
 */
using DraneZo;
using ZenbeMex;
using PubMethod;
using System;
using System.Collections.Generic;
using System.IO;

namespace PubOperate
{
    public class ToWord
    {
        /// <summary>
        /// Stays 0 after a completed run; set to -1 when AsPoseFile reports blErr as false or when
        /// any exception reaches the outer catch.
        /// </summary>
        public int intResult = 0;
        /// <summary>
        /// Runs the whole conversion inside the constructor, so creating the object performs the
        /// job. The progStart and progEnd arguments only survive into the first progress write;
        /// each range recomputes them from a fixed 5..100 span.
        /// </summary>
        public ToWord(string taskType, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, string fileExt, string filePwd, string waterPath, int progStart = 5, int progEnd = 100)
        {
            try
            {
                // One set of save options is shared by every single-page conversion in CwordPage,
                // for every range.
                DocSaveOptions docXOptions = new DocSaveOptions()
                {
                    Format = DocSaveOptions.DocFormat.DocX,
                    RecognizeBullets = false,
                    AddReturnToLineEnd = true,
                    TryMergeAdjacentSameBackgroundImages = false,
                    Mode= DocSaveOptions.RecognitionMode.Flow,
                    ImageResolutionX = 300,
                    ImageResolutionY = 300
                };
                bool blErr = false;
                // Work continues only when blErr comes back true; otherwise intResult is set to -1
                // and nothing is written apart from the initial progress value.
                AsPoseFile aspomethod = new AsPoseFile(filesPath, iniPath, filePwd, out blErr);
                iniHelp.Write(iniPath, "progress", "progress", progStart.ToString());
                if (blErr)
                {
                    string filename = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                    string outFile = Path.Combine(outPath, filename);
                    // A null range becomes empty, which Split turns into one empty element, so a
                    // single output file without a range suffix is produced.
                    if (pageRange == null)
                    {
                        pageRange = string.Empty;
                    }
                    string[] arrRange = pageRange.Split(';');
                    // The output extension is "doc" or "wps" only when fileExt is exactly one of
                    // those; anything else yields ".docx". CwordPage later picks the save format
                    // from this extension.
                    string extfile = "docx";
                    if (fileExt == "doc")
                    {
                        extfile = "doc";
                    }
                    else if (fileExt == "wps")
                    {
                        extfile = "wps";
                    }
                    for (int n = 0; n < arrRange.Length; n++)
                    {
                        string outdocfile = string.Empty;
                        // With several ranges, each output name gets its range text as a suffix,
                        // for example "report_1-3.docx"; a single range keeps the plain name.
                        if (arrRange.Length > 1)
                        {
                            outdocfile = outFile + "_" + arrRange[n] + "." + extfile;
                        }
                        else
                        {
                            outdocfile = outFile + "." + extfile;
                        }
                        // An existing file is not overwritten; a random four-digit suffix is
                        // appended instead, for example "report_4821.docx".
                        if (File.Exists(outdocfile))
                        {
                            int rndNum = new Random().Next(1000, 9999);
                            outdocfile = Path.Combine(Path.GetDirectoryName(outdocfile), Path.GetFileNameWithoutExtension(outdocfile) + "_" + rndNum.ToString() + Path.GetExtension(outdocfile));
                        }
                        // Each range gets an equal slice of 95 progress points. With 3 ranges,
                        // 95/3 = 31, giving 5..36, 36..67 and 67..98. With one range the end is
                        // 100, which is clamped to 99 so that 100 is written only after cleanup.
                        progStart = ((95 / arrRange.Length) * n) + 5;
                        progEnd = ((95 / arrRange.Length) * (n + 1)) + 5;
                        if (progEnd >= 100)
                        {
                            progEnd = 99;
                        }
                        if (aspomethod.pptFile != null)
                        {
                            ToPdf slide = new ToPdf();
                            // The first half of the slice is given to the slide-to-PDF step and
                            // the second half to CwordPage. With a slice of 5..99, the midpoint is
                            // 5 + 94/2 = 52.
                            slide.PPTtoPDF(taskType, aspomethod.pptFile, outdocfile, iniPath, arrRange[n], tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2);
                            iniHelp.Write(iniPath, "progress", "progress", (progStart + (progEnd - progStart) / 2).ToString());
                            // pageList starts empty here, so the first branch runs and every page
                            // 1..iNum of the intermediate PDF is converted.
                            List<int> pageList = new List<int>();
                            int iNum = slide.pdfoutFile.Pages.Count;
                            if (pageList == null || pageList.Count < 1)
                            {
                                pageList = new List<int>();
                                for (int i = 1; i <= iNum; i++)
                                {
                                    pageList.Add(i);
                                }
                            }
                            else
                            {
                                pageList = Fpagenum.GetPage(arrRange[n], iNum);
                            }
                            CwordPage(slide.pdfoutFile, docXOptions, outdocfile, iniPath, pageList, tempFolder, fileExt, filePwd, waterPath, progStart + (progEnd - progStart) / 2, progEnd);
                            // Output paths are recorded as file_0, file_1 and so on, in range
                            // order. The total count is written after the loop.
                            iniHelp.Write(iniPath, "outputfiles", "file_" + n, outdocfile);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());

                            // The intermediate PDF is released after each range, because every
                            // range builds its own from the source.
                            slide.pdfoutFile.FreeMemory();
                            slide.pdfoutFile.Dispose();
                            slide.pdfoutFile = null;
                        }
                        else if (aspomethod.excelFile != null)
                        {
                            ToPdf excel = new ToPdf();
                            // As in the slide branch, the PDF step uses the first half of the
                            // slice. Every page of the resulting PDF is then converted, without
                            // the range being applied again here.
                            excel.EXCELtoPDF(taskType, aspomethod.excelFile, outdocfile, iniPath, arrRange[n], tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2, 0, null, "1");
                            iniHelp.Write(iniPath, "progress", "progress", (progStart + (progEnd - progStart) / 2).ToString());
                            List<int> pageList = new List<int>();
                            int iNum = excel.pdfoutFile.Pages.Count;
                            for (int i = 1; i <= iNum; i++)
                            {
                                pageList.Add(i);
                            }
                            CwordPage(excel.pdfoutFile, docXOptions, outdocfile, iniPath, pageList, tempFolder, fileExt, filePwd, waterPath, progStart + (progEnd - progStart) / 2, progEnd);
                            iniHelp.Write(iniPath, "outputfiles", "file_" + n, outdocfile);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());

                            excel.pdfoutFile.FreeMemory();
                            excel.pdfoutFile.Dispose();
                            excel.pdfoutFile = null;
                        }
                        else if (aspomethod.wordFile != null)
                        {
                            ToPdf word = new ToPdf();
                            word.WORDtoPDF(taskType, aspomethod.wordFile, outdocfile, iniPath, arrRange[n], tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2);
                            iniHelp.Write(iniPath, "progress", "progress", (progStart + (progEnd - progStart) / 2).ToString());
                            List<int> pageList = new List<int>();
                            int iNum = word.pdfoutFile.Pages.Count;
                            for (int i = 1; i <= iNum; i++)
                            {
                                pageList.Add(i);
                            }
                            CwordPage(word.pdfoutFile, docXOptions, outdocfile, iniPath, pageList, tempFolder, fileExt, filePwd, waterPath, progStart + (progEnd - progStart) / 2, progEnd);
                            iniHelp.Write(iniPath, "outputfiles", "file_" + n, outdocfile);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());

                            word.pdfoutFile.FreeMemory();
                            word.pdfoutFile.Dispose();
                            word.pdfoutFile = null;
                        }
                        else
                        {
                            // A PDF input skips the intermediate step and gives the whole slice to
                            // CwordPage. Only here is the range text applied through
                            // Fpagenum.GetPage; if that yields null or nothing, all pages are
                            // used.
                            int iNum = aspomethod.pdfFile.Pages.Count;
                            List<int> pageList = Fpagenum.GetPage(arrRange[n], iNum);
                            if (pageList == null || pageList.Count < 1)
                            {
                                pageList = new List<int>();

                                for (int i = 1; i <= iNum; i++)
                                {
                                    pageList.Add(i);
                                }
                            }
                            CwordPage(aspomethod.pdfFile, docXOptions, outdocfile, iniPath, pageList, tempFolder, fileExt, filePwd, waterPath, progStart, progEnd);
                            iniHelp.Write(iniPath, "outputfiles", "file_" + n, outdocfile);
                            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
                        }
                    }
                    iniHelp.Write(iniPath, "outputfiles", "filecount", arrRange.Length.ToString());
                    // Errors raised while releasing the source objects are swallowed, so the final
                    // "100" progress is still written.
                    try
                    {
                        if (aspomethod.pdfFile != null)
                        {
                            aspomethod.pdfFile.FreeMemory();
                            aspomethod.pdfFile.Dispose();
                        }
                        if (aspomethod.pptFile != null)
                        {
                            aspomethod.pptFile.Dispose();
                        }
                        if (aspomethod.excelFile != null)
                        {
                            aspomethod.excelFile.Dispose();
                        }
                    }
                    catch { }
                    iniHelp.Write(iniPath, "progress", "progress", "100");

                    pubMethod.memoryDispose(this);
                }
                else
                {
                    intResult = -1;
                }
            }
            catch (Exception ex)
            {
                string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt");
                // Failures are appended to errlog.txt in the application base directory, with a
                // timestamp, the TOWORD tag, the message and the stack trace.
                pubMethod.writelog(logFile, string.Format("{0}：TOWORD：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
                intResult = -1;
            }
            pubMethod.memoryDispose(this);
        }

        /// <summary>
        /// pdf分批转换为word方法
        /// </summary>
        /// <param name="pdfDoc">pdf文档</param>
        /// <param name="docXOptions">转换选项</param>
        /// <param name="outPath">输出文件路径</param>
        /// <param name="iniPath">配置文件路径</param>
        /// <param name="pageList">需要指定的页码列表</param>
        protected void CwordPage(DraneZo.Document pdfDoc,DocSaveOptions docXOptions, string outPath, string iniPath, List<int> pageList, string tempFolder,string fileExt,string filePwd,string waterPath, int progStart = 0, int progEnd = 100)
        {
            // Starts empty and is reused twice: saved as a fallback when a page fails to convert,
            // and replaced at the merge stage to hold the final document.
            ZenbeMex.Document docoutFile = new ZenbeMex.Document();
            int pageCount = pageList.Count; //文件总页数
            // Pages are handled in batches of 50. For example, 120 pages give Ceiling(2.4) = 3
            // batches covering list positions 0–49, 50–99 and 100–119. An empty list gives zero
            // batches.
            int fileCount = (int)Math.Ceiling(pageCount / 50.00);//总文件数
            // This is a file-name prefix, not a folder; batches become "<prefix>pdf_N.pdf" and
            // "<prefix>N.docx". The 32-digit GUID keeps concurrent jobs in the same temp folder
            // apart.
            string tempPath = Path.Combine(tempFolder, string.Format("temp{0:N}_", Guid.NewGuid())); //临时文件文件路径
            
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            int pageStart = 0; //纪录页码

            // The progress span is split three ways: xPDF for splitting, xWORD for merging, and
            // the rest for per-page conversion. A span of 47 leaves 47-5-4 = 38. A span of 7 gives
            // xPDF 2, xWORD 5 and 0 for pages. A span of 3 gives xPDF 0 and xWORD 3.
            int progValue = progEnd - progStart;
            int xPDF = 5;
            int xWORD =4;
            if (progValue < 9)
            {
                if (progValue < 5)
                {
                    xPDF = 0;
                    xWORD = progValue;
                }
                else
                {
                    xPDF = progValue - 5;
                    xWORD = 5;
                }
                progValue = 0;
            }
            else
            {
                progValue = progValue - xPDF - xWORD;
            }
            for (int n = 1; n <= fileCount; n++)
            {
                int start = (n - 1) * 50;
                int end = n * 50 > pageCount ? pageCount : n * 50;
                DraneZo.Document pdftemp = new DraneZo.Document();
                for (int j = start; j < end; j++)
                {
                    try
                    {
                        // pageList holds page numbers, and Pages is indexed from 1 as everywhere
                        // else here. Any failure while copying a page is swallowed, and that page
                        // is simply absent from the batch.
                        int page = pageList[j];
                        DraneZo.Page pdfpagetemp = pdfDoc.Pages[page];
                        pdftemp.Pages.Add(pdfpagetemp);
                        pdfpagetemp.FreeMemory();
                        pdfpagetemp.Dispose();
                    }
                    catch { }
                }
                // Each batch is written to disk so that the second stage can reload it
                // independently of the source document.
                pdftemp.Save(string.Format("{0}pdf_{1}.pdf", tempPath, n));
                pdftemp.FreeMemory();
                pdftemp.Dispose();
            }
            iniHelp.Write(iniPath, "progress", "progress", (progStart + xPDF).ToString());
            
            ZenbeMex.Document tmpDocFile;
            tmpDocFile = new ZenbeMex.Document();           
            for (int n = 1; n <= fileCount; n++)
            {
                // tmpDocFile is created once and emptied at the start of each batch. Without this,
                // each batch's .docx would also contain every earlier batch.
                foreach (ZenbeMex.Node ns in tmpDocFile.ChildNodes)
                {
                    //删除段落元素
                    ns.Remove();
                }
                DraneZo.Document pdfdoc = new DraneZo.Document(string.Format("{0}pdf_{1}.pdf", tempPath, n));
                int count = pdfdoc.Pages.Count;
                FileStream tmpWordfs = new FileStream(string.Format("{0}{1}.docx", tempPath, n), FileMode.OpenOrCreate, FileAccess.ReadWrite);
                
                pageStart += count; //纪录页码

                DraneZo.Document nPdfdoc = new DraneZo.Document();                

                for (int i = 1; i <= count; i++)
                {
                    // Clearing nPdfdoc before adding the next page keeps each save to a single
                    // page, so conversion proceeds one page at a time.
                    nPdfdoc.Pages.Delete(); //删除页面                                                          
                    DraneZo.Page nPdfPage = pdfdoc.Pages[i];
                    nPdfdoc.Pages.Add(nPdfPage);
                    // 8388608 bytes (8 MiB) is the initial capacity of the buffer that receives
                    // one converted page.
                    MemoryStream memorypdf = new MemoryStream(8388608);
                    try
                    {
                        nPdfdoc.Save(memorypdf, docXOptions);
                        nPdfdoc.FreeMemory();
                    }
                    catch {
                        // If the page cannot be converted, the still-empty docoutFile is saved
                        // into the buffer, so an empty document is appended in place of that page.
                        docoutFile.Save(memorypdf, ZenbeMex.SaveFormat.Docx);
                    }
                    ZenbeMex.Document wDoc = new ZenbeMex.Document(memorypdf);
                    tmpDocFile.AppendDocument(wDoc, ImportFormatMode.KeepSourceFormatting);
                    memorypdf.Close();
                    memorypdf.Dispose();

                    // Progress per page is based on the page's overall position. With progStart 5,
                    // xPDF 5, a page budget of 37 and 120 pages, batch 2 page 10 gives
                    // (60+10)*37/120 = 21, written as 31.
                    iniHelp.Write(iniPath, "progress", "progress", (((((n-1)*50)+i)* progValue / pageList.Count) + progStart + xPDF).ToString());
                    nPdfPage.FreeMemory();
                    pubMethod.memoryDispose(this);
                }
                // After each batch the value snaps to that batch's share. With a budget of 37 and
                // 3 batches, batch 2 gives 74/3 = 24, plus 10, which is 34.
                iniHelp.Write(iniPath, "progress", "progress", (((progValue * n) / fileCount) + progStart + xPDF).ToString());
                tmpDocFile.Save(tmpWordfs, ZenbeMex.SaveFormat.Docx);
                tmpWordfs.Flush();
                tmpWordfs.Close();
                tmpWordfs.Dispose();

                pdfdoc.FreeMemory();
                pdfdoc.Dispose();
                nPdfdoc.FreeMemory();
                nPdfdoc.Dispose();
            }
            docoutFile = new ZenbeMex.Document();
            foreach (ZenbeMex.Node ns in docoutFile.ChildNodes)
            {
                //删除段落元素
                ns.Remove();
            }
            // Batch documents are appended in batch order, so the page order matches pageList.
            // Each temporary .docx and .pdf is deleted once it has been merged.
            for (int i = 1; i <= fileCount; i++)
            {
                string filePath = string.Format("{0}{1}.docx", tempPath, i);
                string pdfPath = string.Format("{0}pdf_{1}.pdf", tempPath, i);
                FileStream filetemp = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                ZenbeMex.Document tempword = new ZenbeMex.Document(filetemp);
                docoutFile.AppendDocument(tempword, ImportFormatMode.KeepSourceFormatting);
                filetemp.Close();
                filetemp.Dispose();

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                if (File.Exists(pdfPath))
                {
                    File.Delete(pdfPath);
                }
                // Merge progress is placed after the page budget. With xWORD 4 and 3 batches, i =
                // 1 gives 8/3 = 2 above progStart plus progValue.
                iniHelp.Write(iniPath, "progress", "progress", (((i + 1) * xWORD) / fileCount + progStart + progValue).ToString());
            }

            // An empty waterPath skips this step. Otherwise the document at that path is appended
            // after all converted pages.
            if (waterPath != "")
            {
                FileStream wartermarktemp = new FileStream(waterPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                ZenbeMex.Document wartemp = new ZenbeMex.Document(wartermarktemp);
                docoutFile.AppendDocument(wartemp, ImportFormatMode.KeepSourceFormatting);
                wartermarktemp.Close();
                wartermarktemp.Dispose();
            }

            #region 保存
            // Both .doc and .wps outputs are written in the binary Doc format. Any other extension
            // is saved with the format ZenbeMex derives from the file name.
            if (outPath.ToLower().EndsWith(".doc") || outPath.ToLower().EndsWith(".wps"))
            {
                docoutFile.Save(outPath, ZenbeMex.SaveFormat.Doc);
            }
            else
            {
                docoutFile.Save(outPath);
            }
            #endregion
            // The method always finishes by writing its own progEnd, whatever the intermediate
            // values reached.
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
            pubMethod.memoryDispose(this);
        }
    }
}
