using System;
using System.Text;
using System.IO;

namespace DraneZo
{
    /// <summary>
    ///     Options related to crash report generation.
    /// </summary>
    public class CrashReportOptions
    {
        private string _applicationTitle;
        private string _crashReportDirectory;
        private string _crashReportFilename;
        private string _customMessage;
        private readonly Exception _exception;
        private readonly string _libraryVersion;

        /// <summary>
        /// A null exception is rejected at once, so Exception is never null afterwards.
        /// </summary>
        public CrashReportOptions(Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));

            _exception = exception;
            // The library version is read from the resource strings once, at construction.
            _libraryVersion = ResourceStrings.ezih(937199833);

            // The default directory is the working directory when the options are created, not
            // when the report is written.
            CrashReportDirectory = Directory.GetCurrentDirectory();
            // The default name joins today's short date with the current tick count, so reports
            // made on the same day get different names. No extension is added.
            CrashReportFilename = $"{DateTime.Today.ToShortDateString().Replace('/', '-').Replace('\\', '-')}{DateTime.Now.Ticks}";
            _applicationTitle = "Crash Report";
            CustomMessage = string.Empty;
        }

        /// <summary>
        ///     Gets the application title to be reported.
        /// </summary>
        /// <value>
        ///     Application title.
        /// </value>
        public string ApplicationTitle => _applicationTitle;

        /// <summary>
        ///     Gets the library's version.
        /// </summary>
        /// <value>
        ///     Library version string.
        /// </value>
        public string LibraryVersion => _libraryVersion;

        /// <summary>
        ///     Gets or sets the crash report directory.
        /// </summary>
        /// <value>
        ///     The crash report directory.
        /// </value>
        public string CrashReportDirectory
        {
            get { return _crashReportDirectory; }
            set { _crashReportDirectory = value; }
        }

        /// <summary>
        ///     Gets or sets the crash report filename.
        /// </summary>
        /// <value>
        ///     The crash report filename.
        /// </value>
        public string CrashReportFilename
        {
            get { return _crashReportFilename; }
            set { _crashReportFilename = value; }
        }

        /// <summary>
        ///     Gets the crash report path.
        /// </summary>
        /// <value>
        ///     The crash report path.
        /// </value>
        public string CrashReportPath => Path.Combine(CrashReportDirectory, CrashReportFilename);

        /// <summary>
        ///     Gets or sets the custom message.
        /// </summary>
        /// <value>
        ///     The custom message.
        /// </value>
        public string CustomMessage
        {
            get { return _customMessage; }
            set { _customMessage = value; }
        }

        /// <summary>
        ///     Gets the exception.
        /// </summary>
        /// <value>
        ///     The exception.
        /// </value>
        public Exception Exception => _exception;

        /// <summary>
        ///     Formats all given information to be written to the crash report.
        /// </summary>
        /// <returns>The string to be written to the crash report.</returns>
        internal string BuildReport()
        {
            // The report is wrapped in <pre>. Labels are left-aligned in 14 characters:
            // "Exception" (9) gets 5 spaces of padding, while "Operating System" (16) exceeds the
            // width and is not padded.
            var report = new StringBuilder(@"<pre>");

            report.AppendLine($"{"Application Title",-14}: {ApplicationTitle}");
            report.AppendLine($"{"Library Version",-14}: {LibraryVersion}");
            report.AppendLine($"{"Operating System",-14}: {Environment.OSVersion}");
            report.AppendLine($"{"Exception",-14}: {FormatException(Exception)}");

            // A null message or one of only whitespace is left out.
            if (CustomMessage != null && !string.IsNullOrEmpty(CustomMessage.Trim()))
            {
                report.AppendLine($"{"Custom Message",-14}: {System.Web.HttpUtility.HtmlEncode(CustomMessage.Trim())}");
            }

            report.AppendLine(@"</pre>");

            return report.ToString();
        }

        /// <summary>
        /// Exception text is HTML-encoded so that its content cannot break the report markup. A
        /// missing Source or StackTrace is written as "N/A".
        /// </summary>
        private string FormatException(Exception exception)
        {
            var formattedException = new StringBuilder();

            formattedException.AppendLine($"<div>{"Type",-16} : {System.Web.HttpUtility.HtmlEncode(exception.GetType().ToString())}</div>");
            formattedException.AppendLine($"<div>{"Message",-16} : {System.Web.HttpUtility.HtmlEncode(exception.Message)}</div>");

            if (exception.Source != null)
            {
                formattedException.AppendLine($"<div>{"Source",-16} : {System.Web.HttpUtility.HtmlEncode(exception.Source)}</div>");
            }
            else
            {
                formattedException.AppendLine($"<div>{"Source",-16} : {"N/A"}</div>");
            }

            if (exception.StackTrace != null)
            {
                // Stack trace newlines become <br/> so line breaks show in the HTML. Encoding
                // happens first, so the inserted tags are not escaped.
                formattedException.AppendLine($"<div>{"Stack Trace",-16} : {System.Web.HttpUtility.HtmlEncode(exception.StackTrace).Replace("\n", "<br/>")}</div>");
            }
            else
            {
                formattedException.AppendLine($"<div>{"Stack Trace",-16} : {"N/A"}</div>");
            }

            // Inner exceptions are formatted recursively, adding one nested block per level of the
            // exception chain.
            if (exception.InnerException != null)
            {
                formattedException.AppendLine(
                    $"{"Inner Exception",-14}: {FormatException(exception.InnerException)}");
            }

            return formattedException.ToString();
        }
    }
}
