// Stand-in for the PDFCreator conversion libraries (not served): the Ghostscript conversion
// (Debian's ghostscript started as a process), the PDF post-processing (encryption with PDFsharp)
// and the actions run after a conversion (a script; printing through CUPS' lp).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using pdfforge.PDFCreator.Conversion.ActionsInterface;
using pdfforge.PDFCreator.Conversion.ConverterInterface;
using pdfforge.PDFCreator.Conversion.Ghostscript;
using pdfforge.PDFCreator.Conversion.Jobs;
using pdfforge.PDFCreator.Conversion.Jobs.Jobs;
using pdfforge.PDFCreator.Conversion.Processing.PdfProcessingInterface;
using pdfforge.PDFCreator.Conversion.Settings;
using pdfforge.PDFCreator.Conversion.Settings.Enums;
using pdfforge.PDFCreator.Core.Workflow;
using pdfforge.PDFCreator.Utilities;
using pdfforge.PDFCreator.Utilities.IO;
using pdfforge.PDFCreator.Utilities.Process;
using SystemInterface.IO;

namespace pdfforge.PDFCreator.Conversion.ConverterInterface
{
    public class ConversionProgressChangedEventArgs : EventArgs
    {
        public ConversionProgressChangedEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; private set; }
    }

    public interface IConverter
    {
        event EventHandler<ConversionProgressChangedEventArgs> OnReportProgress;
        void DoConversion(Job job);
    }
}

namespace pdfforge.PDFCreator.Conversion.Ghostscript
{
    public class GhostscriptVersion
    {
        public GhostscriptVersion(string exePath)
        {
            ExePath = exePath;
        }

        public string ExePath { get; private set; }
    }

    public interface IGhostscriptDiscovery
    {
        GhostscriptVersion GetGhostscriptInstance();
    }

    /// <summary>Finds Ghostscript: Ghostscript/bin/gs beside the program first, then gs on the PATH.</summary>
    public class GhostscriptDiscovery : IGhostscriptDiscovery
    {
        private readonly IFile file;
        private readonly IAssemblyHelper assemblyHelper;

        public GhostscriptDiscovery(IFile file, IAssemblyHelper assemblyHelper)
        {
            this.file = file;
            this.assemblyHelper = assemblyHelper;
        }

        public GhostscriptVersion GetGhostscriptInstance()
        {
            var candidates = new List<string> { Path.Combine(assemblyHelper.GetAssemblyDirectory(), "Ghostscript", "bin", "gs") };
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
                if (dir.Length > 0)
                    candidates.Add(Path.Combine(dir, "gs"));
            string found = candidates.FirstOrDefault(file.Exists);
            return found == null ? null : new GhostscriptVersion(found);
        }

        internal static string Run(string exe, IEnumerable<string> args)
        {
            try
            {
                return OfficeStandIn.OfficeTools.Run(exe, args);
            }
            catch (InvalidOperationException e)
            {
                throw new ProcessingException(e.Message, ErrorCode.Conversion_GhostscriptError, null);
            }
        }
    }

    /// <summary>Prints the job's output files. There is no Windows print device here: the files
    /// go to CUPS with lp, to the profile's printer (or the default printer when none is named).</summary>
    public class GhostScriptPrinter
    {
        private readonly IGhostscriptDiscovery discovery;

        public GhostScriptPrinter(IGhostscriptDiscovery ghostscriptDiscovery)
        {
            discovery = ghostscriptDiscovery;
        }

        public void Print(Job job)
        {
            foreach (string file in job.OutputFiles)
            {
                var args = new List<string>();
                if (!string.IsNullOrEmpty(job.Profile.Printing.PrinterName))
                    args.AddRange(new[] { "-d", job.Profile.Printing.PrinterName });
                args.AddRange(new[] { "-n", Math.Max(1, job.NumberOfCopies).ToString(CultureInfo.InvariantCulture), file });
                GhostscriptDiscovery.Run("lp", args);
            }
        }
    }
}

namespace pdfforge.PDFCreator.Conversion.Ghostscript.Conversion
{
    public class GhostscriptConverterFactory
    {
        private readonly IGhostscriptDiscovery discovery;

        public GhostscriptConverterFactory(IGhostscriptDiscovery ghostscriptDiscovery)
        {
            discovery = ghostscriptDiscovery;
        }

        public IConverter BuildConverter()
        {
            return new GhostscriptConverter(discovery);
        }
    }

    /// <summary>
    /// Converts the job's source files (PDF or PostScript; cover and attachment pages around them)
    /// with Ghostscript into JobTempOutputFolder: one file for PDF, TIFF and text, one file per page
    /// (JobTempFileName + page number) for JPEG and PNG. Images are made at 150 dpi.
    /// </summary>
    public class GhostscriptConverter : IConverter
    {
        private readonly IGhostscriptDiscovery discovery;

        public GhostscriptConverter(IGhostscriptDiscovery ghostscriptDiscovery)
        {
            discovery = ghostscriptDiscovery;
        }

        public event EventHandler<ConversionProgressChangedEventArgs> OnReportProgress;

        public void DoConversion(Job job)
        {
            var gs = discovery.GetGhostscriptInstance();
            if (gs == null)
                throw new ProcessingException("Ghostscript was not found.", ErrorCode.Ghostscript_NotFound, null);

            var profile = job.Profile;
            var args = new List<string> { "-dNOPAUSE", "-dBATCH", "-dSAFER", "-dQUIET" };
            string ext;
            bool perPage = false;
            switch (profile.OutputFormat)
            {
                case OutputFormat.PdfA1B: args.AddRange(new[] { "-sDEVICE=pdfwrite", "-dPDFA=1", "-dPDFACompatibilityPolicy=1" }); ext = ".pdf"; break;
                case OutputFormat.PdfA2B: args.AddRange(new[] { "-sDEVICE=pdfwrite", "-dPDFA=2", "-dPDFACompatibilityPolicy=1" }); ext = ".pdf"; break;
                case OutputFormat.PdfX: args.AddRange(new[] { "-sDEVICE=pdfwrite", "-dPDFX" }); ext = ".pdf"; break;
                case OutputFormat.Jpeg: args.AddRange(new[] { "-sDEVICE=jpeg", "-r150", "-dJPEGQ=75" }); ext = ".jpg"; perPage = true; break;
                case OutputFormat.Png: args.AddRange(new[] { "-sDEVICE=png16m", "-r150" }); ext = ".png"; perPage = true; break;
                case OutputFormat.Tif: args.AddRange(new[] { "-sDEVICE=tiff24nc", "-r150" }); ext = ".tif"; break;
                case OutputFormat.Txt: args.Add("-sDEVICE=txtwrite"); ext = ".txt"; break;
                default: args.Add("-sDEVICE=pdfwrite"); ext = ".pdf"; break;
            }
            if (job.PrintPages > 0)
                args.Add("-dLastPage=" + job.PrintPages.ToString(CultureInfo.InvariantCulture));
            Directory.CreateDirectory(job.JobTempOutputFolder);
            args.Add("-sOutputFile=" + NativePath(Path.Combine(job.JobTempOutputFolder, job.JobTempFileName + (perPage ? "%d" : "") + ext)));

            var tokens = JobTokens.Build(job, false);
            var postScript = new StringBuilder();
            if (ext == ".pdf")
            {
                var meta = job.JobInfo.Metadata;
                postScript.Append("[ /Title ").Append(PdfString(tokens.ReplaceTokens(meta.Title)))
                    .Append(" /Author ").Append(PdfString(tokens.ReplaceTokens(meta.Author)))
                    .Append(" /Subject ").Append(PdfString(tokens.ReplaceTokens(meta.Subject)))
                    .Append(" /Keywords ").Append(PdfString(tokens.ReplaceTokens(meta.Keywords)))
                    .Append(" /DOCINFO pdfmark ");
            }
            if (profile.Stamping.Enabled)
                postScript.Append(StampProcedure(profile.Stamping));
            if (postScript.Length > 0)
            {
                args.Add("-c");
                args.Add(postScript.ToString());
            }
            args.Add("-f");
            if (profile.CoverPage.Enabled && File.Exists(profile.CoverPage.File))
                args.Add(NativePath(profile.CoverPage.File));
            args.AddRange(job.JobInfo.SourceFiles.Select(s => NativePath(s.Filename)));
            if (profile.AttachmentPage.Enabled && File.Exists(profile.AttachmentPage.File))
                args.Add(NativePath(profile.AttachmentPage.File));

            Report(0);
            GhostscriptDiscovery.Run(gs.ExePath, args);
            job.TempOutputFiles = Directory.GetFiles(job.JobTempOutputFolder).OrderBy(f => f).ToList();
            Report(100);
        }

        /// <summary>Ghostscript is a native program: away from Windows, Windows separators are
        /// turned into the system's before a path is handed to it.</summary>
        private static string NativePath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private void Report(int progress)
        {
            var handler = OnReportProgress;
            if (handler != null)
                handler(this, new ConversionProgressChangedEventArgs(progress));
        }

        /// <summary>Draws the stamp text centred and turned 45 degrees at the end of every page.</summary>
        private static string StampProcedure(Stamping stamp)
        {
            var c = stamp.Color;
            return string.Format(CultureInfo.InvariantCulture,
                "<< /EndPage {{ exch pop 2 ne {{ gsave /{0} findfont {1} scalefont setfont {2} {3} {4} setrgbcolor " +
                "currentpagedevice /PageSize get aload pop 2 div exch 2 div exch translate 45 rotate " +
                "{5} dup stringwidth pop 2 div neg 0 moveto show grestore true }} {{ false }} ifelse }} bind >> setpagedevice ",
                stamp.PostScriptFontName, stamp.FontSize, c.R / 255.0, c.G / 255.0, c.B / 255.0, PsString(stamp.StampText));
        }

        private static string PsString(string text)
        {
            var sb = new StringBuilder("(");
            foreach (char ch in text ?? "")
            {
                if (ch == '(' || ch == ')' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch < 32 || ch > 126) sb.Append('\\').Append(Convert.ToString(ch & 0xFF, 8).PadLeft(3, '0'));
                else sb.Append(ch);
            }
            return sb.Append(')').ToString();
        }

        /// <summary>A PDF text string: UTF-16 with byte order mark, in hex.</summary>
        private static string PdfString(string text)
        {
            var sb = new StringBuilder("<FEFF");
            foreach (byte b in Encoding.BigEndianUnicode.GetBytes(text ?? ""))
                sb.Append(b.ToString("X2"));
            return sb.Append('>').ToString();
        }
    }
}

namespace pdfforge.PDFCreator.Conversion.Processing.PdfProcessingInterface
{
    public interface IPdfProcessor
    {
        void Init(Job job);
        bool ProcessingRequired(ConversionProfile profile);
        void ProcessPdf(Job job);
        int GetNumberOfPages(string pdfFile);
    }
}

namespace pdfforge.PDFCreator.Conversion.Processing.ITextProcessing
{
    using PdfSharp.Pdf.IO;

    /// <summary>PDF post-processing with PDFsharp: encryption with the job's passwords.</summary>
    public class ITextPdfProcessor : IPdfProcessor
    {
        private readonly IFile file;

        public ITextPdfProcessor(IFile file)
        {
            this.file = file;
        }

        public void Init(Job job)
        {
            if (ProcessingRequired(job.Profile) && job.Profile.PdfSettings.Security.Enabled && string.IsNullOrEmpty(job.Passwords.PdfOwnerPassword))
                throw new ProcessingException("Encryption needs an owner password.", ErrorCode.Processing_GenericError, null);
        }

        public bool ProcessingRequired(ConversionProfile profile)
        {
            bool pdf = profile.OutputFormat == OutputFormat.Pdf || profile.OutputFormat == OutputFormat.PdfX;
            return pdf && profile.PdfSettings.Security.Enabled;
        }

        public void ProcessPdf(Job job)
        {
            foreach (string pdf in job.TempOutputFiles.Where(f => f.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    string encrypted = pdf + ".enc";
                    using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify))
                    {
                        doc.SecuritySettings.OwnerPassword = job.Passwords.PdfOwnerPassword;
                        if (job.Profile.PdfSettings.Security.RequireUserPassword)
                            doc.SecuritySettings.UserPassword = job.Passwords.PdfUserPassword;
                        doc.Save(encrypted);
                    }
                    file.Delete(pdf);
                    File.Move(encrypted, pdf);
                }
                catch (Exception e)
                {
                    throw new ProcessingException("The PDF could not be encrypted: " + e.Message, ErrorCode.Processing_GenericError, e);
                }
            }
        }

        public int GetNumberOfPages(string pdfFile)
        {
            using (var doc = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import))
                return doc.PageCount;
        }
    }
}

namespace pdfforge.PDFCreator.Conversion.ActionsInterface
{
    /// <summary>The errors of an action; no errors means success.</summary>
    public class ActionResult : List<ErrorCode>
    {
        public ActionResult() { }

        public ActionResult(ErrorCode errorCode)
        {
            Add(errorCode);
        }

        public static implicit operator bool(ActionResult result)
        {
            return result.Count == 0;
        }
    }

    public interface IAction
    {
        bool IsEnabled(ConversionProfile profile);
        ActionResult ProcessJob(Job job);
    }

    public interface IPreConversionAction : IAction { }

    public interface IPostConversionAction : IAction { }

    public interface IActionManager
    {
        IEnumerable<IPreConversionAction> GetApplicablePreConversionActions(Job job);
        IEnumerable<IPostConversionAction> GetApplicablePostConversionActions(Job job);
    }
}

namespace pdfforge.PDFCreator.Conversion.Actions
{
    public class ActionManager : IActionManager
    {
        private readonly List<IPreConversionAction> pre;
        private readonly List<IPostConversionAction> post;

        public ActionManager(IEnumerable<IPreConversionAction> preConversionActions, IEnumerable<IPostConversionAction> postConversionActions)
        {
            pre = preConversionActions.ToList();
            post = postConversionActions.ToList();
        }

        public IEnumerable<IPreConversionAction> GetApplicablePreConversionActions(Job job)
        {
            return pre.Where(a => a.IsEnabled(job.Profile)).ToList();
        }

        public IEnumerable<IPostConversionAction> GetApplicablePostConversionActions(Job job)
        {
            return post.Where(a => a.IsEnabled(job.Profile)).ToList();
        }
    }
}

namespace pdfforge.PDFCreator.Conversion.Actions.Actions
{
    /// <summary>Runs the profile's script with its parameters and the output files.</summary>
    public class ScriptAction : IPostConversionAction
    {
        private readonly IPath path;
        private readonly IProcessStarter processStarter;
        private readonly IFile file;
        private readonly IPathUtil pathUtil;

        public ScriptAction(IPath path, IProcessStarter processStarter, IFile file, IPathUtil pathUtil)
        {
            this.path = path;
            this.processStarter = processStarter;
            this.file = file;
            this.pathUtil = pathUtil;
        }

        public bool IsEnabled(ConversionProfile profile)
        {
            return profile.Scripting.Enabled;
        }

        public ActionResult ProcessJob(Job job)
        {
            var tokens = job.TokenReplacer ?? JobTokens.Build(job, true);
            string script = tokens.ReplaceTokens(job.Profile.Scripting.ScriptFile);
            if (!pathUtil.IsValidRootedPath(script) || !file.Exists(script))
                return new ActionResult(ErrorCode.Script_FileDoesNotExist);
            var arguments = new StringBuilder(tokens.ReplaceTokens(job.Profile.Scripting.ParameterString));
            foreach (string output in job.OutputFiles)
                arguments.Append(" \"").Append(output).Append('"');
            try
            {
                var psi = new ProcessStartInfo(script, arguments.ToString().Trim()) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(script) };
                using (var process = processStarter.Start(psi))
                    if (job.Profile.Scripting.WaitForScript)
                        process.WaitForExit();
                return new ActionResult();
            }
            catch (Exception)
            {
                return new ActionResult(ErrorCode.Script_GenericError);
            }
        }
    }

    public class PrintingAction : IPostConversionAction
    {
        private readonly GhostScriptPrinter printer;

        public PrintingAction(GhostScriptPrinter ghostScriptPrinter)
        {
            printer = ghostScriptPrinter;
        }

        public bool IsEnabled(ConversionProfile profile)
        {
            return profile.Printing.Enabled;
        }

        public ActionResult ProcessJob(Job job)
        {
            try
            {
                printer.Print(job);
                return new ActionResult();
            }
            catch (Exception)
            {
                return new ActionResult(ErrorCode.Printing_GenericError);
            }
        }
    }
}
