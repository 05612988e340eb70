// Stand-in for the PDFCreator core library (not served): the workflow helpers around a job
// (converter choice, page counts, tokens, clean-up) and direct conversion of PDF/PostScript files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using pdfforge.PDFCreator.Conversion.ConverterInterface;
using pdfforge.PDFCreator.Conversion.Ghostscript.Conversion;
using pdfforge.PDFCreator.Conversion.Jobs;
using pdfforge.PDFCreator.Conversion.Jobs.JobInfo;
using pdfforge.PDFCreator.Conversion.Jobs.Jobs;
using pdfforge.PDFCreator.Conversion.Processing.PdfProcessingInterface;
using pdfforge.PDFCreator.Conversion.Settings;
using pdfforge.PDFCreator.Utilities;
using pdfforge.PDFCreator.Utilities.IO;
using pdfforge.PDFCreator.Utilities.Tokens;
using SystemInterface;
using SystemInterface.IO;

namespace pdfforge.PDFCreator.Core.Workflow
{
    public class ConverterFactory
    {
        private readonly GhostscriptConverterFactory ghostscript;

        public ConverterFactory(GhostscriptConverterFactory ghostscriptConverterFactory)
        {
            ghostscript = ghostscriptConverterFactory;
        }

        public IConverter GetCorrectConverter(JobType jobType)
        {
            if (jobType == JobType.PsJob)
                return ghostscript.BuildConverter();
            throw new ProcessingException("Jobs of type " + jobType + " cannot be converted.", ErrorCode.Conversion_UnsupportedJobType, null);
        }
    }

    public class PageNumberCalculator
    {
        private readonly IPdfProcessor processor;

        public PageNumberCalculator(IPdfProcessor pdfProcessor)
        {
            processor = pdfProcessor;
        }

        public int GetNumberOfCoverPages(CoverPage coverPage)
        {
            return coverPage.Enabled && File.Exists(coverPage.File) ? processor.GetNumberOfPages(coverPage.File) : 0;
        }

        public int GetNumberOfAttachmentPages(AttachmentPage attachmentPage)
        {
            return attachmentPage.Enabled && File.Exists(attachmentPage.File) ? processor.GetNumberOfPages(attachmentPage.File) : 0;
        }

        public int NumberOfPagesFromSourceFiles(JobInfo jobInfo)
        {
            return jobInfo.SourceFiles.Sum(s => s.TotalPages);
        }
    }

    public interface ITokenReplacerFactory
    {
        TokenReplacer BuildTokenReplacerWithOutputfiles(Job job);
    }

    public class TokenReplacerFactory : ITokenReplacerFactory
    {
        private readonly IDateTimeProvider dateTime;
        private readonly IEnvironment environment;
        private readonly IPath path;
        private readonly IPathUtil pathUtil;

        public TokenReplacerFactory(IDateTimeProvider dateTimeProvider, IEnvironment environment, IPath path, IPathUtil pathUtil)
        {
            dateTime = dateTimeProvider;
            this.environment = environment;
            this.path = path;
            this.pathUtil = pathUtil;
        }

        public TokenReplacer BuildTokenReplacerWithOutputfiles(Job job)
        {
            var tokens = JobTokens.Build(job, true);
            tokens.AddToken("DateTime", dateTime.Now().ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
            tokens.AddToken("Username", environment.UserName);
            tokens.AddToken("ComputerName", environment.MachineName);
            return tokens;
        }
    }

    /// <summary>Tokens of a job: &lt;PrintJobName&gt;, &lt;PrintJobAuthor&gt;, &lt;Author&gt;,
    /// &lt;Title&gt;, &lt;Subject&gt;, &lt;Keywords&gt;, &lt;InputFilePath&gt;, &lt;InputFilename&gt;,
    /// &lt;PrinterName&gt;, &lt;ClientComputer&gt;, &lt;Counter&gt; and, after the output is moved,
    /// &lt;OutputFilePath&gt;, &lt;OutputFilenames&gt;.</summary>
    internal static class JobTokens
    {
        internal static TokenReplacer Build(Job job, bool withOutputFiles)
        {
            var tokens = new TokenReplacer();
            var info = job.JobInfo;
            var first = info.SourceFiles.FirstOrDefault();
            tokens.AddToken("PrintJobName", info.Metadata.PrintJobName);
            tokens.AddToken("PrintJobAuthor", info.Metadata.PrintJobAuthor);
            string input = info.OriginalFilePath ?? "";
            tokens.AddToken("InputFilePath", input.Length == 0 ? "" : Path.GetDirectoryName(input) ?? "");
            tokens.AddToken("InputFilename", Path.GetFileName(input));
            tokens.AddToken("PrinterName", job.PrinterName);
            tokens.AddToken("ClientComputer", first == null ? "" : first.ClientComputer);
            tokens.AddToken("Counter", first == null ? "0" : first.JobCounter.ToString(CultureInfo.InvariantCulture));
            tokens.AddToken("Author", tokens.ReplaceTokens(info.Metadata.Author));
            tokens.AddToken("Title", tokens.ReplaceTokens(info.Metadata.Title));
            tokens.AddToken("Subject", tokens.ReplaceTokens(info.Metadata.Subject));
            tokens.AddToken("Keywords", tokens.ReplaceTokens(info.Metadata.Keywords));
            if (withOutputFiles && job.OutputFiles.Count > 0)
            {
                tokens.AddToken("OutputFilePath", Path.GetDirectoryName(job.OutputFiles[0]));
                tokens.AddToken("OutputFilenames", string.Join(" ", job.OutputFiles.Select(f => "\"" + f + "\"")));
            }
            return tokens;
        }
    }

    /// <summary>Deletes what a finished job leaves: its temp folder, spool files, .inf file and
    /// the spool job folder once it is empty.</summary>
    public class JobCleanUp
    {
        private readonly IDirectory directory;
        private readonly IFile file;

        public JobCleanUp(IDirectory directory, IFile file)
        {
            this.directory = directory;
            this.file = file;
        }

        public void DoCleanUp(string jobTempFolder, IList<SourceFileInfo> sourceFiles, string infFile)
        {
            if (!string.IsNullOrEmpty(jobTempFolder) && directory.Exists(jobTempFolder))
                directory.Delete(jobTempFolder, true);
            foreach (var source in sourceFiles)
                if (file.Exists(source.Filename))
                    file.Delete(source.Filename);
            if (string.IsNullOrEmpty(infFile))
                return;
            if (file.Exists(infFile))
                file.Delete(infFile);
            string spoolFolder = Path.GetDirectoryName(infFile);
            if (directory.Exists(spoolFolder) && directory.GetFileSystemEntries(spoolFolder).Length == 0)
                directory.Delete(spoolFolder, false);
        }
    }
}

namespace pdfforge.PDFCreator.Core.DirectConversion
{
    public interface IDirectConversionHelper
    {
        bool CanConvertDirectly(string file);
        int GetNumberOfPages(string file);
    }

    /// <summary>PDF and PostScript files are converted directly, without being printed first.</summary>
    public class DirectConversionHelper : IDirectConversionHelper
    {
        private readonly IPdfProcessor processor;
        private readonly IFile file;

        public DirectConversionHelper(IPdfProcessor pdfProcessor, IFile file)
        {
            processor = pdfProcessor;
            this.file = file;
        }

        public bool CanConvertDirectly(string path)
        {
            if (string.IsNullOrEmpty(path) || !file.Exists(path))
                return false;
            string ext = Path.GetExtension(path);
            return ext.Equals(".pdf", StringComparison.OrdinalIgnoreCase) || ext.Equals(".ps", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Pages of a PDF, or the %%Page: comments of a PostScript file.</summary>
        public int GetNumberOfPages(string path)
        {
            if (Path.GetExtension(path).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                return processor.GetNumberOfPages(path);
            return File.ReadLines(path).Count(l => l.StartsWith("%%Page:", StringComparison.Ordinal));
        }
    }
}
