namespace Galtarix.Common.DORVOLINLog
{
    using Microsoft.Win32.SafeHandles;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public class Logger
    {
        private string _sLogFile;
        private string _sLogConfigFile;
        private string _sListenerName;
        private string _sType;
        private long _sSize;
        private bool _bIsDebugEnabled;
        private bool _sFilebackup;
        private bool _sEnableConsole;
        private int _sBackupdays;
        private FileStream _objStream;
        private static Logger _objLog;
        private ConsoleTraceListener consoleTracer;
        private Mutex _mutex;
        private readonly object _configLock = new object();
        private const int MAX_PATH = 260;
        private bool outputError;
        private const int STD_OUTPUT_HANDLE = -11;
        private const int MY_CODE_PAGE = 437;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint OPEN_EXISTING = 3;

        [DllImport("kernel32.dll",
            EntryPoint = "GetStdHandle",
            SetLastError = true,
            CharSet = CharSet.Auto,
            CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetStdHandle(int nStdHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr CreateFile(
                    string lpFileName,
                    uint dwDesiredAccess,
                    uint dwShareMode,
                    uint lpSecurityAttributes,
                    uint dwCreationDisposition,
                    uint dwFlagsAndAttributes,
                    uint hTemplateFile);

        [DllImport("kernel32.dll",
                   EntryPoint = "AllocConsole",
                   SetLastError = true,
                   CharSet = CharSet.Auto,
                   CallingConvention = CallingConvention.StdCall)]
        private static extern int AllocConsole();

        public string sLogFile
        {
            get =>
                _sLogFile;
            set =>
                _sLogFile = value;
        }

        public string sLogConfigFile
        {
            get {
                return _sLogConfigFile;
            }
            set {
                _sLogConfigFile = value;
            }
        }

        public string sListenerName
        {
            get =>
                _sListenerName;
            set =>
                _sListenerName = value;
        }

        public string sType
        {
            get =>
                _sType;
            set =>
                _sType = value;
        }

        public long sSize
        {
            get =>
                _sSize;
            set =>
                _sSize = value;
        }

        public bool IsDebugEnabled
        {
            get =>
                _bIsDebugEnabled;
            set =>
                _bIsDebugEnabled = value;
        }

        public bool sFilebackup
        {
            get =>
                _sFilebackup;
            set =>
                _sFilebackup = value;
        }

        public bool sEnableConsole
        {
            get =>
                _sEnableConsole;
            set =>
                _sEnableConsole = value;
        }

        public int sBackupdays
        {
            get =>
                _sBackupdays;
            set =>
                _sBackupdays = value;
        }

        private bool IsLogConfigured()
        {
            bool bReturn = false;
            if (_objStream != null && Trace.Listeners != null && Trace.Listeners.Count > 0)
            {
                bReturn = true;
            }

            return bReturn;
        }

        private Logger(string sType)
        {
            this._objStream = null;
            this._sListenerName = "";
            this._sLogFile = "";
            this._sType = sType;
            _objLog = null;
            this._sEnableConsole = false;
            this._bIsDebugEnabled = false;
            this._sFilebackup = false;
            this._sBackupdays = 0;
            this._sSize = 5120000;
            this._sLogConfigFile = "";
        }

        private void ConfigureLog(int len = 0)
        {
            lock (_configLock)
            {
                ConfigureLogLocked(len);
            }
        }

        private void ConfigureLogLocked(int len)
        {
            if (_objStream == null)
            {
                if (_sLogFile != "" && _sListenerName != "")
                {
                    if (!String.IsNullOrEmpty(Path.GetDirectoryName(_sLogFile)) && !Directory.Exists(Path.GetDirectoryName(_sLogFile)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(_sLogFile));
                    }

                    if (_mutex == null)
                    {
                        String sName = "Galtarix.GARDANIX.RenneVoMutex." + _sLogFile.Replace("\\", "_");
                        if (sName.Length >= MAX_PATH)
                            sName = sName.Substring(0, 259);
                        _mutex = new Mutex(false, sName);
                    }

                    _objStream = new FileStream(sLogFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    TextWriterTraceListener txtTracer = new TextWriterTraceListener(_objStream, _sListenerName);
#if DEBUG
                    Trace.AutoFlush = true;
#endif
                    Trace.Listeners.Add(txtTracer);
                    if (sEnableConsole)
                    {
                        AllocConsole();
                        var standardOutput = new FileStream(new SafeFileHandle(CreateFile("CONOUT$", GENERIC_WRITE, FILE_SHARE_WRITE, 0, OPEN_EXISTING, 0, 0), true), FileAccess.Write);
                        Encoding encoding = Encoding.GetEncoding(MY_CODE_PAGE);
                        Console.SetOut(new StreamWriter(standardOutput, encoding) { AutoFlush = true });
                        this.consoleTracer = new ConsoleTraceListener();
                        consoleTracer.Name = _sListenerName;
                        Trace.Listeners.Add(this.consoleTracer);
                    }
                }
            }
            else
            {
                FileInfo fileInfo = new FileInfo(_sLogFile);
                if (fileInfo.Length + len >= _sSize)
                {
                    if (_sFilebackup)
                    {
                        String sFilename = DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                        string backupFile = Path.Combine(Path.GetDirectoryName(_sLogFile), Path.GetFileNameWithoutExtension(_sLogFile) + "_" + sFilename + Path.GetExtension(_sLogFile));
                        File.Copy(_sLogFile, backupFile);
                        this.CleanUpOlderBackupLogs();
                    }
                    // Close & Clear Log
                    if (consoleTracer != null)
                        Trace.Listeners.Remove(consoleTracer);
                    Trace.Listeners.Remove(_sListenerName);
                    _objStream.Close();
                    _objStream = null;
                    using (FileStream fsAppender = new FileStream(_sLogFile, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite))
                    {
                        fsAppender.SetLength(0);
                    }

                    // Set log config
                    ConfigureLog();
                }
            }
        }

        private void CleanUpOlderBackupLogs()
        {
            if (!String.IsNullOrEmpty(sLogFile))
            {
                if (this.sFilebackup)
                {
                    FileInfo fileInfo = new FileInfo(sLogFile);
                    string filePath = fileInfo.DirectoryName;
                    string fileExtension = fileInfo.Extension;
                    string fileName = fileInfo.Name;
                    string searchPattern = fileName.Substring(0, fileName.Split('.').First().Length) + "_*" + fileExtension;
                    var list = Directory.EnumerateFiles(filePath, searchPattern);
                    foreach (string file in list)
                    {
                        FileInfo fileInfoItem = new FileInfo(file);
                        var daysToAdd = -1 * sBackupdays;
                        DateTime dateTime = DateTime.Now.AddDays(daysToAdd);
                        if (fileInfoItem.LastAccessTime < dateTime)
                        {
                            fileInfoItem.Delete();
                        }
                    }
                }
            }
        }

        private static void ConfigureLogger(string logConfigFilePath, out bool bebugEnabled, out bool fileBackup, out int backupDays, out long size)
        {
            bebugEnabled = false;
            fileBackup = false;
            backupDays = 0;
            size = 5120000;

            if (logConfigFilePath.Length > 1)
            {
                if (File.Exists(logConfigFilePath) == false)
                {
                    CreateDefaultLogConfig(logConfigFilePath);
                }

                string sLogLevel = "";
                XmlDocument configXmlDoc = new XmlDocument {
                    XmlResolver = null
                };
                configXmlDoc.Load(logConfigFilePath);
                XmlNode xmlNodeLogLevel = configXmlDoc.SelectSingleNode("logger/root/level");
                XmlNode xmlNodeBackupDays = configXmlDoc.SelectSingleNode("logger/maxDayRollBackups");
                XmlNode xmlNodeMaxFileSize = configXmlDoc.SelectSingleNode("logger/maximumFileSize");

                if (xmlNodeLogLevel != null && xmlNodeLogLevel.Attributes["value"] != null)
                    sLogLevel = xmlNodeLogLevel.Attributes["value"].Value;

                if (sLogLevel == "DEBUG")
                {
                    bebugEnabled = true;
                }
                else
                {
                    bebugEnabled = false;
                }

                if (xmlNodeMaxFileSize != null && xmlNodeMaxFileSize.Attributes["value"] != null)
                {
                    string sizeText = xmlNodeMaxFileSize.Attributes["value"].Value;
                    string suffix = new string(sizeText.Where(c => Char.IsLetter(c)).ToArray());
                    sizeText = new string(sizeText.Where(c => Char.IsDigit(c)).ToArray());
                    size = Int64.Parse(sizeText);
                    long factor = 1;

                    switch (suffix.ToUpper())
                    {
                        case "KB":
                            factor *= 1000;
                            break;

                        case "MB":
                            factor *= 1000000;
                            break;

                        case "GB":
                            factor *= 1000000000;
                            break;
                    }
                    size *= factor;
                }

                if (xmlNodeBackupDays != null && xmlNodeBackupDays.Attributes["value"] != null)
                {
                    int bacupDays = Convert.ToInt16(xmlNodeBackupDays.Attributes["value"].Value);
                    if (bacupDays != 0)
                    {
                        backupDays = bacupDays;
                        fileBackup = true;
                    }
                    else
                    {
                        fileBackup = false;
                        backupDays = 0;
                    }
                }
            }
        }

        private static void CreateDefaultLogConfig(string logConfigFilePath)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<logger>");

            stringBuilder.Append("<maxDayRollBackups value = \"3\" /> ");
            // maximum file size in KB 1024 * 5 =  5120KB
            stringBuilder.Append("<maximumFileSize value = \"5120KB\" />");
            stringBuilder.Append("<root>");
            stringBuilder.Append(String.Format("<level value=\"{0}\" />", "INFO"));
            stringBuilder.Append("<appender-ref ref=\"RollingFileAppender\" />");
            stringBuilder.Append("</root>");

            stringBuilder.Append("</logger>");
            var doc = new XmlDocument
            {
                XmlResolver = null
            };
            doc.LoadXml(stringBuilder.ToString());
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace,
                Encoding = Encoding.UTF8
            };
            var writer = XmlWriter.Create(logConfigFilePath, settings);
            doc.Save(writer);
            writer.Close();
        }

        public enum LogCategory
        {
            [Description("INFO")] INFO = 0,
            [Description("DEBUG")] DEBUG = 1,
            [Description("ERROR")] ERROR = 2,
            [Description("Exception")] Exception = 3,
            [Description("Warn")] WARN = 4
        };

        private void LogMessage(LogCategory logCategory, string message)
        {
            string sLogMessage = String.Empty;

            if (IsLogConfigured() && !outputError)
            {
                try
                {
                    string sDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    sLogMessage = string.Format("{0} {1}  [Thread={2}] [{3}] {4}", sDateTime, logCategory.ToString(), Thread.CurrentThread.ManagedThreadId, _sType, message);

                    lock (_configLock)
                    {
                        //Use mutex to write to a single file in a multithreaded environment
                        try
                        {
                            if (!_mutex.WaitOne(60000))
                                throw new Exception("Wait for mutex failed due to time-out");
                        }
                        catch (AbandonedMutexException)
                        {
                            //Do nothing with this exception. The blocking process was terminated while holding the mutex
                            //http://msdn.microsoft.com/en-us/library/system.threading.abandonedmutexexception.aspx
                        }

                        try
                        {
                            //Check while holding the mutex rather than at the beginning of this method.
                            ConfigureLog(sLogMessage.Length);
                            _objStream.Seek(0, SeekOrigin.End);
                            Trace.WriteLine(sLogMessage);
                            Trace.Flush();
                        }
                        finally
                        {
                            _mutex.ReleaseMutex();
                        }
                    }
                }
                catch (Exception e)
                {
                    outputError = true;
                    EventLog.WriteEntry("DORVOLINLog.Logger", string.Format("LogMessage failed with exception {0}", e.Message), EventLogEntryType.Error);
                }
            }
        }

        public void Info(string message)
        {
            ConfigureLog();
            LogMessage(LogCategory.INFO, message);
        }

        public void Info(string sType, string message)
        {
            lock (_configLock)
            {
                _sType = sType;
                ConfigureLog();
                LogMessage(LogCategory.INFO, message);
            }
        }

        public void Error(string message)
        {
            ConfigureLog();
            LogMessage(LogCategory.ERROR, message);
        }

        public void Error(string sType, string message)
        {
            lock (_configLock)
            {
                _sType = sType;
                ConfigureLog();
                LogMessage(LogCategory.ERROR, message);
            }
        }

        public void Warn(string message)
        {
            ConfigureLog();
            LogMessage(LogCategory.WARN, message);
        }

        public void Warn(string message, Exception exception)
        {
            ConfigureLog();
            string error = "";
            if (exception != null && exception.InnerException != null && !String.IsNullOrEmpty(exception.InnerException.StackTrace))
                error += exception.InnerException.StackTrace;

            if (exception != null && !String.IsNullOrEmpty(exception.Message))
                error += exception.Message;

            LogMessage(LogCategory.WARN, string.Format("{0} {1}", message, error));
        }

        public void Error(string message, Exception exception)
        {
            ConfigureLog();
            string error = "";
            if (exception != null && exception.InnerException != null && !String.IsNullOrEmpty(exception.InnerException.StackTrace))
                error += exception.InnerException.StackTrace;

            if (exception != null && !String.IsNullOrEmpty(exception.Message))
                error += exception.Message;

            LogMessage(LogCategory.Exception, string.Format("{0} {1}", message, error));
        }

        public void Error(Exception exception)
        {
            ConfigureLog();
            string error = "";
            if (exception != null && exception.InnerException != null && !String.IsNullOrEmpty(exception.InnerException.StackTrace))
                error += exception.InnerException.StackTrace;

            if (exception != null && !String.IsNullOrEmpty(exception.Message))
                error += exception.Message;

            LogMessage(LogCategory.Exception, error);
        }

        public void Debug(string message)
        {
            if (IsDebugEnabled)
            {
                ConfigureLog();
                LogMessage(LogCategory.DEBUG, message);
            }
        }

        /// <summary>
        /// Particular LogConfig Treatment
        /// </summary>
        /// <param name="ConfigFile"></param>
        public static void SetLogConfigaration(string ConfigFile)
        {
            bool bebugEnabled;
            bool fileBackup;
            int backupDays;
            long size;

            ConfigureLogger(ConfigFile, out bebugEnabled, out fileBackup, out backupDays, out size);
            if (_objLog == null)
                _objLog = new Logger(typeof(Logger).ToString());
            _objLog._bIsDebugEnabled = bebugEnabled;
            _objLog._sFilebackup = fileBackup;
            _objLog._sBackupdays = backupDays;
            _objLog._sSize = size;
        }

        /// <summary>
        /// Provides instance of the logger for the specified type
        /// </summary>
        /// <param name="type">Type</param>
        /// <returns>Logger</returns>
        public static Logger GetLoggerInstance(Type type)
        {
            if (_objLog == null)
            {
                _objLog = new Logger(type.ToString());
            }
            else
            {
                _objLog.sType = type.ToString();
            }
            return _objLog;
        }

        ~Logger()
        {
            if (_objLog != null)
            {
                try
                {
                    _objStream.Close();
                    _objStream.Dispose();
                    _objLog = null;
                }
                catch
                {
                }
            }
        }
    }
}
