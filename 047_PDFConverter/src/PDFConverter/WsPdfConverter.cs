/*
 * Runs as a hidden worker process that takes conversion commands from a numbered window peer
 * through the native IcpMemory client and sends results back. The constructor reads the peer
 * number from the first argument, and Load sets up the library licenses, connects the client and
 * starts four threads. DelegateCallback parses each "<...>" command into one of two MsgManager
 * queues: the converter queue for file conversions and PDF operations, and the pager queue for
 * page-count requests. ConverterThreadProc and PagerThreadProc drain those queues and push reply
 * strings onto the shared send queue. SendThreadProc transmits them and ends the process once an
 * "ok" reply has gone out and no work is pending.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Microsoft.CSharp;

namespace PdfConverter
{
    public partial class WsPdfConverter : Form
    {
        /// <summary>
        /// Held in a static field so the delegate passed to Icp_InitClient stays reachable for the
        /// life of the process; a delegate created inline could be garbage-collected while native
        /// code still holds its function pointer.
        /// </summary>
        private static WsPdfConverter.FunctionCallback callback = new WsPdfConverter.FunctionCallback(DelegateCallback);
        /// <summary>
        /// 当前窗口进程句柄
        /// </summary>
        static int m_nWindow = -1;
        /// <summary>
        /// C#中把执行.exe程序的参数传递给主窗体的方法
        /// </summary>
        static string m_strData = "";

        /// <summary>
        /// 线程是否运行
        /// </summary>
        static bool m_isRun = true;

        /// <summary>
        /// 转换线程是否正在处理任务
        /// </summary>
        static volatile bool m_isConverting = false;

        /// <summary>
        /// 文件队列管理
        /// </summary>
        private static MsgManager _msgPagerQueueMgr;

        /// <summary>
        /// 转换队列管理
        /// </summary>
        private static MsgManager _msgConverterQueueMgr;

        /// <summary>
        /// 消息队列管理
        /// </summary>
        private static SendMsgManager _msgSendQueueMgr;

        #region winapi
        /// <summary>
        /// Win32 call that sets the minimum and maximum working-set sizes of the given process
        /// handle.
        /// </summary>
        [DllImportAttribute("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        [DllImportAttribute("kernel32.dll", EntryPoint = "EmptyWorkingSet")]
        public static extern int EmptyWorkingSet(IntPtr process);
        #endregion

        #region dll

        /// <summary>
        /// Signature the native client uses to hand back received data: the text buffer and its
        /// length. DelegateCallback is the only implementation, and it ignores nLen.
        /// </summary>
        public delegate void FunctionCallback(string strBuff, int nLen);

        /// <summary>
        /// Load calls these in a set order: Icp_InitClient with the callback, then
        /// Icp_ConnectClient with the peer number, then Icp_OffsetClient(0). After that,
        /// RecvThreadProc, SendThreadProc and the exit paths use the rest.
        /// </summary>
        [DllImport("IcpMemory.dll", EntryPoint = "Icp_InitClient")]
        private static extern void Icp_InitClient(FunctionCallback functionCallback);

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_ConnectClient")]
        private static extern void Icp_ConnectClient(int nCursor);

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_OffsetClient")]
        private static extern bool Icp_OffsetClient(UInt32 dOffset);

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_RecvClient")]
        private static extern Int32 Icp_RecvClient();

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_MultRecvClient")]
        private static extern Int32 Icp_MultRecvClient();

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_SendClient")]
        private static extern Boolean Icp_SendClient(String strSend);

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_ClearBuffClient")]
        private static extern Boolean Icp_ClearBuffClient();

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_ReleaseClient")]
        private static extern void Icp_ReleaseClient();

        [DllImport("IcpMemory.dll", EntryPoint = "Icp_GetErrorClient")]
        private static extern Int32 Icp_GetErrorClient();

        #endregion

        #region

        /// <summary>
        /// args[0] must be present. The remaining arguments are joined with single spaces into
        /// m_strData, so a command the shell split on spaces is rebuilt. For example, {"1050",
        /// "&lt;ppdfto|0|0|C:\My", "Docs\a.pdf&gt;"} gives m_nWindow 1050 and m_strData
        /// "&lt;ppdfto|0|0|C:\My Docs\a.pdf&gt;".
        /// </summary>
        public WsPdfConverter(string[] args)
        {
            string strPdfPath = args[0].ToString();
            m_strData = "";
            for (int i = 1, nLen = args.Length; i < nLen; i++)
            {
                if (m_strData != "")
                    m_strData += " ";
                m_strData += args[i].ToString();
            }
            // The queues are created only when the first argument is a non-empty digit string. The
            // empty check is needed because IsUnsign also accepts "".
            if (strPdfPath != "" && IsUnsign(strPdfPath))
            {
                m_nWindow = int.Parse(strPdfPath);
                _msgPagerQueueMgr = new MsgManager();
                _msgConverterQueueMgr = new MsgManager();
                _msgSendQueueMgr = new SendMsgManager();

                m_isRun = true;
            }

            InitializeComponent();
        }

        /// <summary>
        /// 窗口显示前就调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WsPdfConverter_Load(object sender, EventArgs e)
        {
            // The form exists only to host the startup logic. It is hidden and kept off the
            // taskbar, so the worker runs with no visible UI.
            this.Hide();//隐藏窗口：隐藏窗口之后form的生命周期并没有结束，所以此时我们可以做一些其他的操作

            this.ShowInTaskbar = false;//在任务栏隐藏图标

            try
            {
                // The same license bytes are applied to four libraries. Each SetLicense gets its
                // own MemoryStream, so every reader starts at position zero rather than where the
                // previous reader left off.
                byte[] module = Convert.FromBase64String("ASPOSE_LICENSE_BASE64_PLACEHOLDER");
                new DraneZo.License().SetLicense(new MemoryStream(module));
                new Aspose.Cells.License().SetLicense(new MemoryStream(module));
                new Aspose.Slides.License().SetLicense(new MemoryStream(module));
                new ZenbeMex.License().SetLicense(new MemoryStream(module));

                ClearMemory();

            }
            catch(Exception ex)
            {
                // Any failure during license setup is caught and dropped, so startup always goes
                // on to the IPC connection and thread creation. ClearMemory is skipped when a
                // license call throws.
                string sss = ex.Message;
            }


            // The client must be initialised with the callback before it connects to the peer
            // given on the command line, and the offset is reset to 0 before any thread starts
            // receiving or sending.
            Icp_InitClient(callback);
            Icp_ConnectClient(m_nWindow);
            Icp_OffsetClient(0);


            //创建数据的接受线程
            Thread recvThread = new Thread(new ThreadStart(RecvThreadProc));
            // All four threads are foreground threads, the .NET default, so they keep the process
            // alive after the hidden form. The process ends through Environment.Exit in
            // DelegateCallback or SendThreadProc.
            recvThread.Start();

            //创建数据的发送线程
            Thread sendThread = new Thread(new ThreadStart(SendThreadProc));
            sendThread.Start();

            //创建pdf的页数获取线程
            Thread pagerThread = new Thread(new ThreadStart(PagerThreadProc));
            pagerThread.Start();

            //创建pdf的转换线程
            Thread converterThread = new Thread(new ThreadStart(ConverterThreadProc));
            converterThread.Start();

            // A command can also arrive on the command line. When a positive peer number was
            // given, the joined arguments go through the same parser as IPC messages, so
            // "<pdfto|0|0|C:\a.pdf|1-3||(.docx)>" queues a job just as a received message would.
            if (m_nWindow > 0)
            {
                DelegateCallback(m_strData, m_strData.Length);
                

            }
        }

        /// <summary>
        /// 字符串数据接受
        /// </summary>
        /// <param name="strBuff"></param>
        /// <param name="nLen"></param>
        private static void DelegateCallback(string strBuff, int nLen)
        {
            // Commands are "<type|index|size|data|...>" groups, and one buffer may hold several.
            // The bare string "close" ends the process at once, without the send thread draining
            // its queue.
            if(!string.IsNullOrEmpty(strBuff))
            {
                if(strBuff != "close")
                { 
                    // The lazy pattern matches each angle-bracket group separately. In
                    // "<a|1|2|x><b|3|4|y>" it yields "a|1|2|x" and "b|3|4|y", not a single span
                    // from the first "<" to the last ">".
                    string strRegex = @"<(.*?)>";
                    MatchCollection results = Regex.Matches(strBuff, strRegex);
                    foreach (Match matchItem in results)
                    {
                        string[] data = matchItem.Groups[1].Value.Split('|');
                        if (data.Length >= 4)
                        {
                            string type = data[0];
                            int index = -1;
                            int size = -1;
                            // TryParse writes 0 to its out argument on failure, so a non-numeric
                            // index or size becomes 0, not the -1 set above.
                            int.TryParse(data[1], out index);
                            int.TryParse(data[2], out size);
                            // The conversion types carry seven fields: type, index, size, source
                            // data, page range, password and target. For
                            // "<topdf|0|0|C:\a.docx|1-2||x>", data[3] is "C:\a.docx", the range is
                            // "1-2", the password is empty and toFile is "x".
                            if (type == "pdfto" || type == "topdf" || type == "operto")
                            {
                                string pagerAnge = data[4];
                                string passWord = data[5];
                                string toFile = data[6];
                                _msgConverterQueueMgr.Add(new MsgQueue(type, index, size, data[3], pagerAnge, passWord, toFile));
                            }
                            else if (type == "ppdfto" || type == "ptopdf" || type == "poperto")
                            {
                                // Page-count requests need only the source in data[3], so a
                                // four-field group such as "<ppdfto|0|0|C:\a.pdf>" is enough.
                                _msgPagerQueueMgr.Add(new MsgQueue(type, index, size, data[3]));
                            }
                            else if(type == "exit" )
                            {
                                // The exit command releases the native client before stopping the
                                // loops and terminating. Replies still in the send queue are not
                                // sent.
                                Icp_ReleaseClient();
                                m_isRun = false;
                                System.Environment.Exit(0);

                            }
                        }
                    }
                }
                else
                {
                    Icp_ReleaseClient();
                    m_isRun = false;
                    System.Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// PDF转换线程
        /// </summary>
        public static void ConverterThreadProc()
        {
            // Polls every 10 ms and handles one job per pass, so jobs run strictly one after
            // another in queue order.
            while (m_isRun)
            {
                if (_msgConverterQueueMgr.IsRowAvailable)
                {
                    // Raised for the whole job so SendThreadProc does not decide the process is
                    // idle between dequeuing a job and queuing its reply.
                    m_isConverting = true;
                    MsgQueue msgQuene = _msgConverterQueueMgr.Get();
                    string type = msgQuene.Type.ToString();
                    string data = msgQuene.Data.ToString();
                    string pagerAnge = msgQuene.PagerAnge.ToString();
                    string passWord = msgQuene.PassWord.ToString();
                    string toFile = msgQuene.ToFile.ToString();
                    if ("pdfto" == type)
                    {
                        // For pdfto, the target suffix arrives wrapped in parentheses: "(.docx)"
                        // becomes ".docx". A value without parentheses yields "", which takes the
                        // -2 reply path below.
                        Regex reg = new Regex(@"\((.*?)\)");
                        toFile = reg.Match(toFile).Groups[1].Value;

                        if (toFile != "")
                        {
                            string toPdfPath = "";
                            string pdfOwnerPassword = "";
                            // The data field may be "path" or "path*second". Zero segments or
                            // three or more fall back to using the whole data string as the path.
                            // The second segment is passed in PdfToFile's fourth parameter, which
                            // that method uses as the output directory and replaces with the
                            // source's directory when empty.
                            string[] toPath = data != "" ? data.Split('*') : null;
                            int nLen = toPath == null ? 0 : toPath.Length;
                            if (nLen == 1)
                            {
                                toPdfPath = toPath[0];
                            }
                            else if (nLen == 2)
                            {
                                toPdfPath = toPath[0];
                                pdfOwnerPassword = toPath[1];
                            }
                            else
                            {
                                toPdfPath = data;
                            }

                            PdfToFile(toPdfPath, pagerAnge, passWord, pdfOwnerPassword, toFile);
                        }
                        else
                        {
                            // Rejected jobs still get an "ok" reply with code -2 and the raw data,
                            // so the peer is answered and SendThreadProc can reach its shutdown
                            // condition.
                            System.Threading.Thread.Sleep(50);
                            string msgSend = string.Format("<okpdfto|{0}|{1}>", -2, data);
                            _msgSendQueueMgr.Add(msgSend);
                        }

                    }
                    else if ("topdf" == type)
                    {

                        if(toFile != "")
                        {

                            string fromPath = "";
                            string fromPassword = "";
                            string[] pathStr = data != "" ? data.Split('*') : null;
                            int nLen = pathStr == null ? 0 : pathStr.Length;
                            if (nLen == 1)
                            {
                                fromPath = pathStr[0];
                            }
                            else if (nLen == 2)
                            {
                                fromPath = pathStr[0];
                                fromPassword = pathStr[1];
                            }
                            else
                            {
                                fromPath = data;
                            }

                            // For topdf, the toFile value only chooses the route. Anything other
                            // than "imgall" is replaced by the source's own extension, so
                            // "C:\a.XLSX" is sent to FileToPdf with ".XLSX", which it then
                            // lowercases. "imgall" means the source is a packed list of files
                            // handled by IGFileToPdf.
                            if (toFile != "imgall")
                            { 
                                toFile = Path.GetExtension(fromPath);
                                FileToPdf(fromPath, pagerAnge, passWord, fromPassword, toFile);
                            }
                            else
                            {
                                IGFileToPdf(fromPath, pagerAnge, passWord, fromPassword, toFile);
                            }

                        }
                        else
                        {
                            System.Threading.Thread.Sleep(50);
                            string msgSend = string.Format("<oktopdf|{0}|{1}>", -2, data);
                            _msgSendQueueMgr.Add(msgSend);
                        }
                    }
                    else if("operto" == type)
                    {
                        // The operto target names the operation, such as "split" or "merge",
                        // rather than a file suffix. The path parsing matches the other two
                        // branches.
                        if(toFile != "")
                        { 
                            string fromPath = "";
                            string fromPassword = "";
                            string[] pathStr = data != "" ? data.Split('*') : null;
                            int nLen = pathStr == null ? 0 : pathStr.Length;
                            if (nLen == 1)
                            {
                                fromPath = pathStr[0];
                            }
                            else if (nLen == 2)
                            {
                                fromPath = pathStr[0];
                                fromPassword = pathStr[1];
                            }
                            else
                            {
                                fromPath = data;
                            }
                            PdfOperTo(fromPath, pagerAnge, passWord, fromPassword, toFile);
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(50);
                            string msgSend = string.Format("<okoperto|{0}|{1}>", -2, data);
                            _msgSendQueueMgr.Add(msgSend);
                        }
                    }
                    
                    // Cleared after every job, including rejected ones, so the send thread can
                    // again judge the converter idle.
                    m_isConverting = false;
                }
                // Runs on every pass whether or not a job was found, which keeps the empty-queue
                // loop from spinning.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pdf页数等获取线程
        /// </summary>
        public static void PagerThreadProc()
        {
            // Serves page-count requests separately from conversions, so a count can be answered
            // while a long conversion runs. Each pass handles at most one request and then sleeps
            // 200 ms.
            while (m_isRun)
            {
                // 阻塞线程200毫秒
                int innt_msgQueueTime = 200;
                int nCount = _msgPagerQueueMgr.GetQueueCount();
                MsgQueue msgQuene = _msgPagerQueueMgr.Get();
                // A null result is treated as an empty queue, so the pass only sleeps.
                if (msgQuene != null)
                {
                    string type = msgQuene.Type.ToString();

                    string msgSend = "";
                    string data = msgQuene.Data.ToString();
                    try
                    {
                        // ppdfto and poperto both open the file as a PDF. The reply echoes the
                        // request type with the count, for example "<ppdfto|12|C:\a.pdf>".
                        if (type == "ppdfto" || type == "poperto")
                        {
                            DraneZo.Document doc = new DraneZo.Document(data);
                            string pPage = doc.Pages.Count.ToString();
                            msgSend = string.Format("<{0}|{1}|{2}>", type, pPage, data);
                            doc.FreeMemory();
                            doc.Dispose();
                        }
                        else if (type == "ptopdf")
                        {
                            // For ptopdf the count depends on the source type: Word pages, Excel
                            // worksheets or PowerPoint slides. Any other extension, and any case
                            // mismatch since the comparison is exact, reports "1".
                            string pPage = "1";
                            string fileSuffix = Path.GetExtension(data);
                            if (fileSuffix == ".doc" || fileSuffix == ".docx")
                            {
                                ZenbeMex.Document tmpDoc = new ZenbeMex.Document(data);
                                pPage = tmpDoc.PageCount.ToString();
                                tmpDoc.RemoveAllChildren();
                            }
                            else if (fileSuffix == ".xls" || fileSuffix == ".xlsx")
                            {
                                Aspose.Cells.Workbook tmpDoc = new Aspose.Cells.Workbook(data);
                                pPage = tmpDoc.Worksheets.Count.ToString();
                                tmpDoc.Dispose();
                            }
                            else if (fileSuffix == ".ppt" || fileSuffix == ".pptx")
                            {
                                Aspose.Slides.Presentation tmpDoc = new Aspose.Slides.Presentation(data);
                                pPage = tmpDoc.Slides.Count.ToString();
                                tmpDoc.Dispose();
                            }
                            msgSend = string.Format("<{0}|{1}|{2}>", type, pPage, data);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or counting, such as a missing file or a wrong
                        // password, is reported as count -1 for that path rather than ending the
                        // thread.
                        msgSend = string.Format("<{0}|{1}|{2}>", type, "-1", data);

                    }
                    if (!string.IsNullOrEmpty(msgSend))
                    {
                        _msgSendQueueMgr.Add(msgSend);
                    }

                }
                System.Threading.Thread.Sleep(innt_msgQueueTime);


            }
        }

        /// <summary>
        /// 数据接收线程
        /// </summary>
        public static void RecvThreadProc()
        {
            // This thread does nothing but run the native receive call for its whole life.
            // Commands reach the program through the callback registered in Load, not through a
            // return value here.
            Icp_MultRecvClient();
        }

        /// <summary>
        /// 数据发送线程
        /// </summary>
        public static void SendThreadProc()
        {
            // Sleep interval in milliseconds, used both for the send loop and for the
            // buffer-clearing wait at shutdown.
            int i = 120;
            // Stays false until at least one reply starting with "<ok" has been sent, so the
            // process cannot shut down before it has finished a job.
            bool okSent = false;
            while (m_isRun)
            {
                try
                {
                    if (_msgSendQueueMgr.GetQueueCount() > 0)
                    {
                        // The head is only peeked. It leaves the queue after Icp_SendClient
                        // reports success, so a failed send is retried with the same message on
                        // the next pass, in order.
                        string innt_SendQueuePath = _msgSendQueueMgr.GetPeek();
                        if (innt_SendQueuePath != null && innt_SendQueuePath != "")
                        {

                            if (Icp_SendClient(innt_SendQueuePath))
                            {
                                _msgSendQueueMgr.Get();
                                // Characters 1 and 2 follow the opening "<": "<okpdfto|0|...>"
                                // gives "ok", while a page-count reply "<ppdfto|...>" gives "pp"
                                // and does not count.
                                if (innt_SendQueuePath.Substring(1, 2) == "ok")
                                    okSent = true;
                            }
                        }
                    }
                    // Shutdown requires all four conditions: an ok reply sent, nothing waiting in
                    // the converter queue, no job in progress and nothing left to send. The pager
                    // queue is not part of the check.
                    if (okSent && !_msgConverterQueueMgr.IsRowAvailable && !m_isConverting
                        && _msgSendQueueMgr.GetQueueCount() == 0)
                    {
                        m_isRun = false;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are written to the console and the loop continues, so one bad
                    // message does not stop replies.
                    Console.WriteLine(e.ToString());
                }
                System.Threading.Thread.Sleep(i);
            }

            while (!Icp_ClearBuffClient()) Thread.Sleep(i);
            // After the loop ends, the thread waits in 120 ms steps until Icp_ClearBuffClient
            // reports true, then releases the client and ends the whole process. This is the
            // normal exit path after a completed job.
            Icp_ReleaseClient();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Pdf 转各种格式
        /// </summary>
        /// <param name="strPdfPath">原文件具体路径</param>
        /// <param name="strPageRange">原文件页范围</param>
        /// <param name="strPwd">原文件打开密码</param>
        /// <param name="strToPath">转换文件具体路径</param>
        /// <param name="strToSuffix">转换文件后缀</param>
        /// <returns></returns>
        public static void PdfToFile(string strPdfPath, string strPageRange, string strPwd, string strToPath, string strToSuffix)
        {
            int nRet = 0;
            string strOutFile = "";

            // An empty output directory defaults to the source's folder with a trailing backslash,
            // so "C:\in\a.pdf" writes to "C:\in\".
            if (string.IsNullOrEmpty(strToPath))
            {
                strToPath = Path.GetDirectoryName(strPdfPath) + @"\";
            }

            // Suffix matching is exact and case-sensitive. An unmatched suffix calls nothing and
            // still sends a reply with code 0 and an empty output file. Each converter is also
            // given the send queue.
            if (strToSuffix == ".doc" || strToSuffix == ".docx")
            {
                nRet = PdfToOther.PdfToWord(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
            }
            else if (strToSuffix == ".xls" || strToSuffix == ".xlsx")
            {
                nRet = PdfToOther.PdfToExcel(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
            }
            else if (strToSuffix == ".ppt" || strToSuffix == ".pptx")
            {
                nRet = PdfToOther.PdfToPpt(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
            }
            else if (strToSuffix == ".png" || strToSuffix == ".jpg" || strToSuffix == ".gif"
                || strToSuffix == ".bmp" || strToSuffix == ".emf")
            {
                nRet = PdfToOther.PdfToImg(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
            }
            else if (strToSuffix == ".html")
            {
                nRet = PdfToOther.PdfToHtml(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
            }
            else if (strToSuffix == ".txt")
            {
                nRet = PdfToOther.PdfToTxt(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
            }
            string strLog = "";
            // For code -6 the third field is "all(suffix)" instead of an output path, for example
            // "<okpdfto|-6|C:\a.pdf|all(.png)>". Every other code reports strOutFile.
            if (nRet == -6)
            {
                strLog = string.Format("<okpdfto|{0}|{1}|all({2})>", nRet, strPdfPath, strToSuffix);
            }
            else
            {
                strLog = string.Format("<okpdfto|{0}|{1}|{2}>", nRet, strPdfPath, strOutFile);
            }
            _msgSendQueueMgr.Add(strLog);
            // Forces a collection after each job so objects from the conversion libraries are
            // freed before the next queued job.
            ClearMemory();
        }

        /// <summary>
        /// 文件转pdf
        /// </summary>
        /// <param name="strPdfPath"></param>
        /// <param name="strPageRange"></param>
        /// <param name="strPwd"></param>
        /// <param name="strToPath"></param>
        /// <param name="strToSuffix"></param>
        public static void FileToPdf(string strPdfPath, string strPageRange, string strPwd, string strToPath, string strToSuffix)
        {
            int nRet = 0;
            bool log = false;
            string strOutFile = "";

            if (string.IsNullOrEmpty(strToPath))
            {
                strToPath = Path.GetDirectoryName(strPdfPath) + @"\";
            }

            // Lowercased so ".DOCX" and ".docx" take the same branch. Every branch asks for ".pdf"
            // output.
            strToSuffix = strToSuffix.ToLowerInvariant();
            if (strToSuffix == ".docx" || strToSuffix == ".doc")
            {
                nRet = OtherToPdf.WordToPdf(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == ".xls" || strToSuffix == ".xlsx")
            {
                nRet = OtherToPdf.ExcelToPdf(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == ".ppt" || strToSuffix == ".pptx")
            {
                nRet = OtherToPdf.PptToPdf(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == ".jpg" || strToSuffix == ".jpge" || strToSuffix == ".jpeg" || strToSuffix == ".png"
                     || strToSuffix == ".bmp" || strToSuffix == ".gif" || strToSuffix == ".tif"
                     || strToSuffix == ".tiff")
            {
                nRet = OtherToPdf.ImgToPdf(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == ".dwg")
            {
                nRet = OtherToPdf.CadToPdf(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }

            // Unlike PdfToFile, an unsupported suffix sends no reply at all. This also lets
            // IGFileToPdf pass files through one by one without extra replies for types nothing
            // handles.
            if (log)
            {
                string strLog = string.Format("<oktopdf|{0}|{1}|{2}>", nRet, strPdfPath, strOutFile);
                _msgSendQueueMgr.Add(strLog);
            }
            ClearMemory();
        }

        /// <summary>
        /// 智能转pdf
        /// </summary>
        /// <param name="strPdfPath"></param>
        /// <param name="strPageRange"></param>
        /// <param name="strPwd"></param>
        /// <param name="strToPath"></param>
        /// <param name="strToSuffix"></param>
        public static void IGFileToPdf(string strPdfPath, string strPageRange, string strPwd, string strToPath, string strToSuffix)
        {
            // Handles a packed request. The file at strPdfPath holds Base64 text whose MD5, via
            // CSharpEncrypt.Md5Data, must equal strPwd. Decoded, it holds a seven-field "<...>"
            // group whose fields 3, 4 and 5 list files, page ranges and passwords separated by
            // '*', matched by position.
            int nRet = 0;
            bool log = false;
            string strOutFile = "";

            try
            {
                // Lines are joined with their line breaks dropped, so Base64 wrapped over several
                // lines is rebuilt into one string before hashing and decoding.
                var sr = new StreamReader(strPdfPath, Encoding.Default);
                string pdfContent = "";
                string content = "";
                while ((content = sr.ReadLine()) != null)
                {
                    pdfContent += content;
                }
                sr.Close();
                // A hash mismatch ends with code -3 and no conversion.
                if (CSharpEncrypt.Md5Data(pdfContent, false) != strPwd)
                {
                    nRet = -3;
                    log = true;
                }
                else
                {
                    // Only IOException is caught around this block, so text that is not valid
                    // Base64 throws a FormatException out of this method.
                    byte[] buffervvc = Convert.FromBase64String(pdfContent);
                    string pageText = Encoding.Default.GetString(buffervvc);
                    var pageReg = new Regex(@"<(.*?)>");
                    var pageTagLst = pageReg.Match(pageText);
                    var pageRangeLst = pageTagLst.Groups[1].Value.Split('|');
                    // Only the first "<...>" group in the decoded text is used. A field count
                    // other than exactly seven gives code -2.
                    if (pageRangeLst.Length == 7)
                    {
                        var strType = pageRangeLst[0];
                        var fromFiles = pageRangeLst[3];
                        var pageRanges = pageRangeLst[4];
                        var passWords = pageRangeLst[5];

                        string[] fromFileArr = fromFiles.Split('*');
                        string[] pageRangeArr = pageRanges.Split('*');
                        string[] passWordArr = passWords.Split('*');
                        int nIGLen = fromFileArr.Length;

                        string strIMGFiles = "";

                        // For example, files "a.docx*b.png*c.jpg" with ranges "1*1*1" and
                        // passwords "x**" send a.docx through FileToPdf, which sends its own
                        // reply. b.png and c.jpg are collected into "b.png|c.jpg".
                        for (int i = 0; i < nIGLen; i++)
                        {
                            string fromFile = fromFileArr[i];
                            string pgRange = pageRangeArr[i];
                            string password = passWordArr[i];

                            // The per-file extension is lowercased before the image test, so
                            // "B.PNG" counts as an image.
                            strToSuffix = Path.GetExtension(fromFile).ToLowerInvariant();
                            if (strToSuffix != ".jpg" && strToSuffix != ".jpge" && strToSuffix != ".jpeg" && strToSuffix != ".png"
                                && strToSuffix != ".bmp" && strToSuffix != ".gif" && strToSuffix != ".tif"
                                && strToSuffix != ".tiff")
                            {
                                FileToPdf(fromFile, pgRange, password, strToPath, strToSuffix);
                            }
                            else
                            {

                                if (!string.IsNullOrEmpty(strIMGFiles))
                                    strIMGFiles += "|";
                                strIMGFiles += fromFile;

                                // When no directory was given, the first image's folder becomes
                                // the output folder for the combined image PDF.
                                if (string.IsNullOrEmpty(strToPath))
                                {
                                    strToPath = Path.GetDirectoryName(fromFile) + @"\";
                                }
                            }

                        }
                        if (!string.IsNullOrEmpty(strIMGFiles))
                        {
                            // All gathered images become one PDF in a single call. It uses the
                            // outer page range, not the per-file ranges, and no password. The
                            // final oktopdf reply is sent only for this step or an error. A list
                            // with no images sends no summary reply.
                            nRet = OtherToPdf.ImgToPdf(strIMGFiles, strPageRange, "", strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                            log = true;
                        }
       
                    }
                    else
                    {
                        nRet = -2;
                        log = true;
                    }
                }

            }
            catch (IOException ex)
            {
                nRet = -2;
                log = true;
            }
            if (log)
            {
                string strLog = string.Format("<oktopdf|{0}|{1}|{2}>", nRet, strPdfPath, strOutFile);
                _msgSendQueueMgr.Add(strLog);
            }
            ClearMemory();
        }

        /// <summary>
        /// pdf文件合并
        /// </summary>
        /// <param name="strPdfPath"></param>
        /// <param name="strPageRange"></param>
        /// <param name="strPwd"></param>
        /// <param name="strToPath"></param>
        /// <param name="strToSuffix"></param>
        /// <param name="strOutFile"></param>
        /// <returns></returns>
        public static int PdfMerge(string strPdfPath, string strPageRange, string strPwd, string strToPath, string strToSuffix,out string strOutFile)
        {
            // Reads, checks and unpacks the same packed format as IGFileToPdf. It returns the code
            // instead of queuing a reply, because PdfOperTo sends the okoperto message.
            int nRet = 0;
            strOutFile = "";
            try
            {
                var sr = new StreamReader(strPdfPath, Encoding.Default);
                string pdfContent = "";
                string content = "";
                while ((content = sr.ReadLine()) != null)
                {
                    pdfContent += content;
                }
                sr.Close();
                sr.Dispose();
                sr = null;
                if (CSharpEncrypt.Md5Data(pdfContent, false) != strPwd)
                {
                    nRet = -3;      
                }
                else
                {
                    byte[] buffervvc = Convert.FromBase64String(pdfContent);
                    string pageText = Encoding.Default.GetString(buffervvc);
                    var pageReg = new Regex(@"<(.*?)>");
                    var pageTagLst = pageReg.Match(pageText);
                    var pageRangeLst = pageTagLst.Groups[1].Value.Split('|');
                    if (pageRangeLst.Length == 7)
                    {
                        var strType = pageRangeLst[0];
                        var fromFiles = pageRangeLst[3];
                        var pageRanges = pageRangeLst[4];
                        var passWords = pageRangeLst[5];

                        // OperPdf.PdfMerge receives the three lists with '|' separators instead of
                        // '*', so "a.pdf*b.pdf" is passed as "a.pdf|b.pdf", still matched by
                        // position with the ranges and passwords.
                        fromFiles = fromFiles.Replace("*", "|");
                        pageRanges = pageRanges.Replace("*", "|");
                        passWords = passWords.Replace("*", "|");

                        
                        nRet = OperPdf.PdfMerge(fromFiles, pageRanges, passWords, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                    }
                    else
                    {
                        nRet = -2;
                        
                    }
                }

                // Reached only when no exception was thrown. PdfOperTo calls ClearMemory again
                // after this returns.
                ClearMemory();
            }
            catch (IOException ex)
            {
                nRet = -2;
            }
            return nRet;
        }

        /// <summary>
        /// pdf文件操作
        /// </summary>
        /// <param name="strPdfPath"></param>
        /// <param name="strPageRange"></param>
        /// <param name="strPwd"></param>
        /// <param name="strToPath"></param>
        /// <param name="strToSuffix"></param>
        public static void PdfOperTo(string strPdfPath, string strPageRange, string strPwd, string strToPath, string strToSuffix)
        {
            int nRet = 0;
            bool log = false;
            string strOutFile = "";

            // An empty output directory defaults to the source's folder, as in PdfToFile. The
            // value is passed on to PdfMerge, whose source path is the packed request file.
            if(string.IsNullOrEmpty(strToPath))
            {
                strToPath = Path.GetDirectoryName(strPdfPath) + @"\";
            }

            // strToSuffix holds an operation name here. Most operations ask for ".pdf" output,
            // while "tojpg" and "ocrto" pass the operation name itself to OperPdf. An unknown name
            // sends no reply.
            if(strToSuffix == "split")
            {
                nRet = OperPdf.PdfSplit(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == "merge")
            {
                nRet = PdfMerge(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", out strOutFile);
                log = true;
            }
            else if (strToSuffix == "compress")
            {
                nRet = OperPdf.PdfCompress(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == "decrypt")
            {
                nRet = OperPdf.PdfDecode(strPdfPath, strPageRange, strPwd, strToPath, ".pdf", _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == "tojpg")
            {
                nRet = OperPdf.PdfGetImg(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            else if (strToSuffix == "ocrto")
            {
                nRet = OperPdf.OcrToTxt(strPdfPath, strPageRange, strPwd, strToPath, strToSuffix, _msgSendQueueMgr, out strOutFile);
                log = true;
            }
            if (log)
            {
                string strLog = "";
                // Code -6 reports the operation name in the last field, for example
                // "<okoperto|-6|C:\a.pdf|split>". Other codes report the output file path.
                if(nRet == -6)
                {
                    strLog = string.Format("<okoperto|{0}|{1}|{2}>", nRet, strPdfPath, strToSuffix);
                }
                else
                { 
                    strLog = string.Format("<okoperto|{0}|{1}|{2}>", nRet, strPdfPath, strOutFile);
                }
                _msgSendQueueMgr.Add(strLog);
            }
            ClearMemory();
        }

        public static bool IsUnsign(string value)
        {
            // Matches digits only and also accepts the empty string. "1050" is true, while "-5"
            // and "12a" are false.
            return Regex.IsMatch(value, @"^\d*$");
        }

        public static void ClearMemory()
        {
            // Waiting for pending finalizers after the forced collection lets finalizable objects
            // from the conversion libraries run their cleanup before the next job starts.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }


        #endregion

        private void WsPdfConverter_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the native client and clears m_isRun so the converter, pager and send loops
            // finish their current pass and stop.
            Icp_ReleaseClient();
            m_isRun = false;
        }
    }
}
