// Stand-in for the PDFCreator job library (not served): a print job, its .inf description and
// its errors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using pdfforge.DataStorage;
using pdfforge.PDFCreator.Conversion.Settings;

namespace pdfforge.PDFCreator.Conversion.Jobs
{
    public enum ErrorCode
    {
        Conversion_GhostscriptError = 1,
        Conversion_UnsupportedJobType = 2,
        Ghostscript_NotFound = 3,
        Processing_GenericError = 4,
        Script_FileDoesNotExist = 5,
        Script_GenericError = 6,
        Printing_GenericError = 7
    }

    public class ProcessingException : Exception
    {
        public ProcessingException(string message, ErrorCode errorCode, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; private set; }
    }

    /// <summary>Replaces parts of a document title, in the order the replacements are given.</summary>
    public class TitleReplacer
    {
        private readonly List<TitleReplacement> replacements = new List<TitleReplacement>();

        public void AddReplacements(IEnumerable<TitleReplacement> titleReplacements)
        {
            replacements.AddRange(titleReplacements);
        }

        public string Replace(string title)
        {
            foreach (var r in replacements)
                if (r.IsValid())
                    title = Regex.Replace(title ?? "", Regex.Escape(r.Search), (r.Replace ?? "").Replace("$", "$$"), RegexOptions.IgnoreCase);
            return title;
        }
    }
}

namespace pdfforge.PDFCreator.Conversion.Jobs.JobInfo
{
    public enum JobType
    {
        PsJob,
        XpsJob
    }

    public class Metadata
    {
        public Metadata()
        {
            Author = Title = Subject = Keywords = PrintJobAuthor = PrintJobName = "";
        }

        public string Author { get; set; }
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string PrintJobAuthor { get; set; }
        public string PrintJobName { get; set; }
    }

    public class SourceFileInfo
    {
        public string Filename { get; set; }
        public string Author { get; set; }
        public string ClientComputer { get; set; }
        public int Copies { get; set; }
        public string DocumentTitle { get; set; }
        public string OriginalFilePath { get; set; }
        public int JobCounter { get; set; }
        public int JobId { get; set; }
        public string PrinterName { get; set; }
        public string PrinterParameter { get; set; }
        public string ProfileParameter { get; set; }
        public string OutputFileParameter { get; set; }
        public int SessionId { get; set; }
        public int TotalPages { get; set; }
        public JobType Type { get; set; }
        public string WinStation { get; set; }
    }

    public class JobInfo
    {
        public JobInfo()
        {
            SourceFiles = new ObservableCollection<SourceFileInfo>();
            Metadata = new Metadata();
        }

        public string InfFile { get; set; }
        public ObservableCollection<SourceFileInfo> SourceFiles { get; set; }
        public Metadata Metadata { get; set; }
        public string OriginalFilePath { get; set; }
        public string PrinterName { get; set; }
        public string PrinterParameter { get; set; }
        public string ProfileParameter { get; set; }
        public string OutputFileParameter { get; set; }
        public JobType JobType { get; set; }
        public DateTime PrintDateTime { get; set; }
    }

    /// <summary>
    /// Reads and writes one source file of a job as a section of an .inf file. Keys: SpoolFileName
    /// (relative to the .inf file's folder or absolute), UserName, ClientComputer, Copies,
    /// DocumentTitle, OriginalFilePath, JobCounter, JobId, PrinterName, PrinterParameter,
    /// ProfileParameter, OutputFileParameter, SessionId, TotalPages, SourceFileType (PsJob or
    /// XpsJob), WinStation.
    /// </summary>
    public class SourceFileInfoDataReader
    {
        public SourceFileInfo ReadSourceFileInfoFromData(string infFilename, Data data, string section)
        {
            string spool = data.GetValue(section + "SpoolFileName");
            if (string.IsNullOrEmpty(spool))
                return null;
            if (!Path.IsPathRooted(spool))
                spool = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(infFilename)), spool);
            JobType type;
            if (!Enum.TryParse(data.GetValue(section + "SourceFileType") ?? "", true, out type))
                type = JobType.PsJob;
            return new SourceFileInfo
            {
                Filename = spool,
                Author = data.GetValue(section + "UserName") ?? "",
                ClientComputer = data.GetValue(section + "ClientComputer") ?? "",
                Copies = Number(data, section + "Copies", 1),
                DocumentTitle = data.GetValue(section + "DocumentTitle") ?? "",
                OriginalFilePath = data.GetValue(section + "OriginalFilePath") ?? "",
                JobCounter = Number(data, section + "JobCounter", 0),
                JobId = Number(data, section + "JobId", 0),
                PrinterName = data.GetValue(section + "PrinterName") ?? "",
                PrinterParameter = data.GetValue(section + "PrinterParameter") ?? "",
                ProfileParameter = data.GetValue(section + "ProfileParameter") ?? "",
                OutputFileParameter = data.GetValue(section + "OutputFileParameter") ?? "",
                SessionId = Number(data, section + "SessionId", 0),
                TotalPages = Number(data, section + "TotalPages", 0),
                Type = type,
                WinStation = data.GetValue(section + "WinStation") ?? ""
            };
        }

        public void WriteSourceFileInfoToData(Data data, string section, SourceFileInfo info)
        {
            data.SetValue(section + "SpoolFileName", info.Filename);
            data.SetValue(section + "UserName", info.Author);
            data.SetValue(section + "ClientComputer", info.ClientComputer);
            data.SetValue(section + "Copies", info.Copies.ToString(CultureInfo.InvariantCulture));
            data.SetValue(section + "DocumentTitle", info.DocumentTitle);
            data.SetValue(section + "OriginalFilePath", info.OriginalFilePath);
            data.SetValue(section + "JobCounter", info.JobCounter.ToString(CultureInfo.InvariantCulture));
            data.SetValue(section + "JobId", info.JobId.ToString(CultureInfo.InvariantCulture));
            data.SetValue(section + "PrinterName", info.PrinterName);
            data.SetValue(section + "PrinterParameter", info.PrinterParameter);
            data.SetValue(section + "ProfileParameter", info.ProfileParameter);
            data.SetValue(section + "OutputFileParameter", info.OutputFileParameter);
            data.SetValue(section + "SessionId", info.SessionId.ToString(CultureInfo.InvariantCulture));
            data.SetValue(section + "TotalPages", info.TotalPages.ToString(CultureInfo.InvariantCulture));
            data.SetValue(section + "SourceFileType", info.Type.ToString());
            data.SetValue(section + "WinStation", info.WinStation);
        }

        private static int Number(Data data, string key, int fallback)
        {
            int value;
            return int.TryParse(data.GetValue(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }
    }
}

namespace pdfforge.PDFCreator.Conversion.Jobs.Jobs
{
    using JobInfoData = global::pdfforge.PDFCreator.Conversion.Jobs.JobInfo.JobInfo;
    using pdfforge.PDFCreator.Utilities.Tokens;

    public class JobPasswords
    {
        public string PdfOwnerPassword { get; set; }
        public string PdfUserPassword { get; set; }
        public string PdfSignaturePassword { get; set; }
    }

    public class Job
    {
        public Job(JobInfoData jobInfo, ConversionProfile profile, Accounts accounts, string printerName)
        {
            JobInfo = jobInfo;
            Profile = profile;
            Accounts = accounts;
            PrinterName = printerName;
            Passwords = new JobPasswords();
            NumberOfCopies = 1;
            JobTempFileName = "output";
            TempOutputFiles = new List<string>();
            OutputFiles = new List<string>();
        }

        public JobInfoData JobInfo { get; set; }
        public ConversionProfile Profile { get; set; }
        public Accounts Accounts { get; set; }
        public string PrinterName { get; set; }
        public JobPasswords Passwords { get; set; }
        public int NumberOfCopies { get; set; }
        public string OutputFileTemplate { get; set; }
        public int CoverPages { get; set; }
        public int AttachmentPages { get; set; }
        public int NumberOfPages { get; set; }
        /// <summary>When above 0, only this many pages are converted.</summary>
        public int PrintPages { get; set; }
        public string JobTempFolder { get; set; }
        public string JobTempOutputFolder { get; set; }
        /// <summary>Name of the converter's output files in JobTempOutputFolder (before any page number).</summary>
        public string JobTempFileName { get; set; }
        public IList<string> TempOutputFiles { get; set; }
        public IList<string> OutputFiles { get; set; }
        public TokenReplacer TokenReplacer { get; set; }
        public int Progress { get; private set; }

        public event EventHandler ProgressChanged;

        public void ReportProgress(int progress)
        {
            Progress = progress;
            var handler = ProgressChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
