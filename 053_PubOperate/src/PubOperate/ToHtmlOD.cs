/*
 * Converts a PDF, or a Word, Excel or PowerPoint file that is first turned into PDF, into HTML,
 * with one HTML file and resource folder per ';'-separated page range, and writes progress and
 * output paths to an ini file. The constructor opens the source, derives names and a progress
 * window for each range, and calls CToHtml. CToHtml converts office sources to PDF, limits the
 * pages and calls FileToHTML. FileToHTML saves on a separate thread through ThreadPar while the
 * calling thread estimates progress from files appearing in the resource folder, then joins that
 * thread and reads its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;
using System.IO;
using Aspose.Cells;
using Aspose.Slides;
using PubMethod;
using System.Threading;

namespace PubOperate {
    public class ToHtml {
        /// <summary>
        /// 0 on success; -1 when opening fails, any step throws, or the background HTML save fails.
        /// </summary>
        public int intResult = 0;
        /// <param name="taskType">立即执行还是后台转换</param>
        /// <param name="filesPath">需要转换的PDF路径</param>
        /// <param name="outPath">输出文件路径</param>
        /// <param name="iniPath">进度记录路径</param>
        /// <param name="pageRange">需要转换的页码范围</param>
        /// <param name="tempFolder">文件临时目录</param>
        /// <param name="fileExt">扩展名</param>
        /// <param name="filePwd">文件密码</param>
        /// <param name="progStart">起始进度，百分比</param>
        /// <param name="progEnd">终止进度，百分比</param>
        public ToHtml(string taskType, string filesPath, string outPath, string iniPath, string pageRange, string tempFolder, 
            string fileExt, string filePwd, int progStart = 0, int progEnd = 100) {
            try {
                #region 获取输出文件路径/准备参数

                //输出文件路径
                string fileName = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                // A null range becomes empty, giving one output for the whole document; otherwise
                // the range is normalized by strMergeNum before it is split.
                if (pageRange == null)//分割页码
                {
                    pageRange = string.Empty;
                }
                else {
                    pageRange = Fpagenum.strMergeNum(pageRange, true);
                }
                #endregion
                bool isOK = false;
                AsPoseFile docFileus = new AsPoseFile(filesPath, iniPath, filePwd, out isOK);
                if (isOK) {
                    try {
                    string[] pageNum = pageRange.Split(';');
                    for (int i = 0; i < pageNum.Length; i++) {
                        // Same integer split of 95 points as the Excel conversion: two ranges give
                        // 5–52 and 52–99, and a single range is clamped to 99.
                        progStart = 95 / pageNum.Length * i + 5;
                        progEnd = 95 / pageNum.Length * (i + 1) + 5;
                        if (progEnd >= 100) {
                            progEnd = 99;
                        }
                        // The range text is appended directly to the name, e.g. 'report1-3.html'
                        // with folder 'report1-3'. If the HTML file already exists, a random
                        // number from 1000 to 9998 is placed before the range text in both names.
                        string outFilePath = Path.Combine(outPath, fileName + pageNum[i] + ".html");
                        string outFolderPath = Path.Combine(outPath, fileName + pageNum[i]);
                        if (File.Exists(outFilePath)) {
                            Random getRandom = new Random();
                            int intnumber = getRandom.Next(1000, 9999);
                            outFilePath = Path.Combine(outPath, fileName + intnumber.ToString() + pageNum[i] + ".html");
                            outFolderPath = Path.Combine(outPath, fileName + intnumber.ToString() + pageNum[i]);
                        }

                        CToHtml(docFileus.pdfFile, docFileus.wordFile, docFileus.excelFile, docFileus.pptFile,
                            taskType, outFilePath, outFolderPath, iniPath, pageNum[i],
                            tempFolder, fileExt, filePwd, progStart, progEnd);
                        iniHelp.Write(iniPath, "outputfiles", "file_" + i.ToString(), outFilePath, "");
                    }
                    iniHelp.Write(iniPath, "outputfiles", "filecount", pageNum.Length.ToString(), "");
                    iniHelp.Write(iniPath, "progress", "progress", "100", "");
                    } finally {
                    try {
                        if (docFileus.pdfFile != null) {
                            docFileus.pdfFile.FreeMemory();
                            docFileus.pdfFile.Dispose();
                        }
                        if (docFileus.pptFile != null) {
                            docFileus.pptFile.Dispose();
                        }
                        if (docFileus.excelFile != null) {
                            docFileus.excelFile.Dispose();
                        }
                    } catch { }
                    }
                }
                else {
                    intResult = -1;
                }
            }
            catch (Exception ex) {
                // Logs to errlog.txt next to the executable.
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOHTML：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
                intResult = -1;
            }
            pubMethod.memoryDispose(this);
        }
        /// <summary>
        /// 处理整个PDF文档的情况
        /// </summary>
        /// <param name="pdfFile">pdf文件对象</param>
        /// <param name="fileOutPath">输出的文件名</param>
        /// <param name="folderOutPath">输出的文件夹名</param>
        /// <param name="iniPath">进度文件记录</param>
        /// <param name="progStart">起始进度，百分比</param>
        /// <param name="progEnd">终止进度，百分比</param>
        private void CToHtml(Document pdfFile,ZenbeMex.Document wordFile,Aspose.Cells.Workbook excelFile,Aspose.Slides.Presentation pptFile, 
            string taskType, string fileOutPath, string folderOutPath, string iniPath, string pageRange, string tempFolder, 
            string fileExt, string filePwd,int progStart,int progEnd) {
            #region 准备文档内容
            // Office sources are converted to PDF over the first half of the window, with the
            // range applied during that conversion, so pageRange is cleared and the whole
            // converted PDF is used afterwards.
            if (wordFile != null) {
                ToPdf toPdf = new ToPdf();
                toPdf.WORDtoPDF(taskType, wordFile, string.Empty, iniPath, pageRange, tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2, 0, null,"0");
                // The second half starts at progStart plus half of the span.
                pdfFile = toPdf.pdfoutFile; progStart = progStart + (progEnd - progStart) / 2; pageRange = "";
                iniHelp.Write(iniPath, "progress", "progress", progStart.ToString(), "");
            }
            else if (pptFile != null) {
                ToPdf toPdf = new ToPdf();
                toPdf.PPTtoPDF(taskType, pptFile, string.Empty, iniPath, pageRange, tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2, 0, null,"0");
                pdfFile = toPdf.pdfoutFile; progStart = progStart + (progEnd - progStart) / 2; pageRange = "";
                iniHelp.Write(iniPath, "progress", "progress", progStart.ToString(), "");
            }
            else if (excelFile != null) {
                ToPdf toPdf = new ToPdf();
                toPdf.EXCELtoPDF(taskType, excelFile, string.Empty, iniPath, pageRange, tempFolder, fileExt, filePwd, progStart, progStart + (progEnd - progStart) / 2,0,null,"1","0");
                pdfFile = toPdf.pdfoutFile; progStart = progStart + (progEnd - progStart) / 2; pageRange = "";
                iniHelp.Write(iniPath, "progress", "progress", progStart.ToString(), "");
            }
            // numberDeduction receives the page count. A non-empty result is parsed into page
            // numbers, falling back to every page when parsing yields none.
            int sum = pdfFile.Pages.Count;//循环次数
            pageRange = Fpagenum.numberDeduction(pageRange, sum);
            List<int> pageList = new List<int>();//页码列表
            if (pageRange.Length > 0) {
                pageList = Fpagenum.GetPage(Fpagenum.strMergeNum(pageRange, true), sum);
                if (pageList == null || pageList.Count < 1) {
                    pageList = new List<int>();
                    for (int i = 1; i <= sum; i++) {
                        pageList.Add(i);
                    }
                }
                int[] listnum = pageList.ToArray();
                if (!pageRange.Equals("all",StringComparison.OrdinalIgnoreCase) && pageRange!=("") && sum > listnum.Length)
                    pdfFile.Pages.Delete(listnum);
            }
            // Progress continues from progStart, possibly advanced by the conversion above, up to
            // progEnd.
            FileToHTML(pdfFile, fileOutPath, folderOutPath, iniPath, progStart, progEnd);
            pdfFile.FreeMemory();
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString(), "");

            #endregion
            pubMethod.memoryDispose(this);
        }

        /// <summary>
        /// 转换核心
        /// </summary>
        /// <param name="pdfFile">pdf文件</param>
        /// <param name="fileOutPath">html文件名</param>
        /// <param name="folderOutPath">资源文件夹名</param>
        /// <param name="iniPath">进度记录</param>
        /// <param name="progStart">起始进度，百分比</param>
        /// <param name="progEnd">终止进度，百分比</param>
        private void FileToHTML(Document pdfFile, string fileOutPath, string folderOutPath, string iniPath ,int progStart=5,int progEnd=100)
        {
            // The HTML save runs on a separate thread so that this thread can write progress
            // estimates while the save works, by watching the folder named folderOutPath plus
            // '_files'.
            try
            {
                ThreadPar threadpar = new ThreadPar();
                threadpar.outfilePath = fileOutPath;
                threadpar.pdfDochtml = pdfFile;
                Thread saveThread = new Thread(new ThreadStart(threadpar.pdf_to_html_callback));
                saveThread.Start();
                int pg1 = 1;
                int pg1bak = pg1;
                int pgall = pdfFile.Pages.Count;
                // With no pages there is nothing to scale progress by, so the method returns at
                // once.
                if (pgall == 0)
                {
                    return;
                }
                int pg2 = 1;
                int prog = progStart;
                bool bresource = false;
                // Loops while the save is running and has not failed. pg1 counts pages believed
                // written and stops at pgall; each pass advances it by at most one, and only while
                // the folder holds any file or an img_NN file for pg1.
                while (threadpar.threadResult == 0 && saveThread.IsAlive)
                {
                    pg1bak = pg1;
                    if (Directory.Exists(folderOutPath + "_files"))
                    {
                        bresource = true;
                        //查找是否存在标准html文件夹是 img_1.png 或者 img_01.png 兼容
                        if ((Directory.GetFiles(folderOutPath + "_files").Length != 0 || Directory.GetFiles(folderOutPath + "_files", string.Format("img_{0}.*", 
                            pg1.ToString().PadLeft(2, '0'))).Length != 0) && pg1 < pgall)
                        {
                            pg1++;
                            // Uses prog, the value reached before the folder appeared, as the
                            // base. With prog 30, progEnd 99 and 10 pages, pg1 = 5 writes
                            // 5*68/10+30 = 64.
                            iniHelp.Write(iniPath, "progress", "progress", (pg1 * (progEnd-prog-1) / pgall + prog).ToString(), "");
                        }
                    }
                    else
                    {
                        if (pg2 < pgall) {
                            pg2++;
                            // Before the resource folder appears, progress climbs once per second
                            // toward the middle of the span, then by one per second up to at most 80.
                            prog = pg2 * ((progEnd-progStart)/2-1) / pgall + progStart;
                            iniHelp.Write(iniPath, "progress", "progress", prog.ToString(), "");
                        }
                        Thread.Sleep(1000);
                        if (pg2 == pgall && !bresource)
                        {
                            prog += 1;
                            if (prog > 80)
                                prog = 80;
                            iniHelp.Write(iniPath, "progress", "progress",prog.ToString(), "");
                        }
                    }
                    // Once pg1 reaches the page count, the estimate is finished and the loop
                    // stops, even if the save is still running.
                    if (pg1 == pgall)
                    {
                        break;
                    }
                    if (pg1bak != pg1)
                    {
                        // A short pause after each advance spaces out the progress steps.
                        Thread.Sleep(30);
                    }
                }
                // Spins without sleeping until style.css exists in the resource folder, or the
                // save ends or fails.
                while (!(Directory.Exists(folderOutPath + "_files") && 
                    Directory.GetFiles(folderOutPath + "_files", "style.css").Length != 0)) {
                    if (threadpar.threadResult != 0 || !saveThread.IsAlive) {
                        break;
                    }
                }
                // Waits for the save to finish, then turns a failed save into -1.
                saveThread.Join();
                if (threadpar.threadResult == -1) {
                    intResult = -1;
                }
            }
            catch {
                intResult = -1;
            }
        }
    }

    /// <summary>
    /// Carries the document and output path into the save thread and carries its result back out;
    /// the polling loop in FileToHTML reads threadResult.
    /// </summary>
    public class ThreadPar
    {
        public int threadResult = 0;
        private string _outfilePath = string.Empty;
        public string outfilePath
        {
            get { return _outfilePath; }
            set { _outfilePath = value; }
        }

        /// <summary>
        /// FileToHTML replaces this through pdfDochtml before starting the thread.
        /// </summary>
        private Document _pdfDochtml = new Document();
        public Document pdfDochtml
        {
            get { return _pdfDochtml; }
            set { _pdfDochtml = value; }
        }

        /// <summary>
        /// Thread entry point: saves the whole document as HTML to outfilePath, and any exception
        /// sets threadResult to -1 instead of propagating.
        /// </summary>
        public void pdf_to_html_callback()
        {
            try
            {
                pdfDochtml.Save(outfilePath, DraneZo.SaveFormat.Html);
            }
            catch
            {
                threadResult = -1;
            }
        }
    }
}
