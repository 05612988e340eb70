using System;
using System.IO;
using System.Text;
using System.Web;

namespace DraneZo
{
    /// <summary>
    /// Represents options of an information that depends on an exception thrown by the library during the rendering
    /// process (see <see cref="RenderingOptions"/> class).
    /// </summary>
    public class CrashReportOptions
    {
        /// <summary>
        /// applicationTitle has no setter and is assigned only in the constructor.
        /// </summary>
        private string applicationTitle;
        private string crashReportDirectory;
        private string crashReportFilename;
        private string customMessage;
        private readonly Exception exception;
        private readonly string libraryVersion;

        /// <summary>
        /// Creates a new instance of crash report options.
        /// </summary>
        /// <param name="exception">An exception to be reported when in crash.</param>
        public CrashReportOptions(Exception exception)
        {
            // A non-null exception is required because the report dereferences it and its whole
            // inner chain.
            if(exception == null)
                throw new ArgumentNullException("exception");

            this.exception = exception;
            this.libraryVersion = "26.10.0.0";
            // The directory is resolved once at construction, so a later change of the working
            // directory does not move the report.
            this.CrashReportDirectory = Directory.GetCurrentDirectory();
            // The name joins today's short date with the current tick count, so two reports on the
            // same day get different names. The date part follows the current culture's format.
            this.CrashReportFilename = string.Format("{0}-{1}.html", DateTime.Today.ToShortDateString().Replace('/', '-'),
                                                     DateTime.Now.Ticks);
            this.applicationTitle = "DraneZo.NET";
            // The default is an empty string, so the report leaves the comment out.
            this.CustomMessage = string.Empty;
        }

        /// <summary>
        /// Gets a library name.
        /// </summary>
        public string ApplicationTitle
        {
            get { return this.applicationTitle; }
        }

        /// <summary>
        /// Gets a library version.
        /// </summary>
        public string LibraryVersion
        {
            get { return this.libraryVersion; }
        }

        /// <summary>
        /// Gets or sets a target directory of crash report. By default, the target is current directory.
        /// </summary>
        public string CrashReportDirectory
        {
            get { return this.crashReportDirectory; }
            set { this.crashReportDirectory = value; }
        }

        /// <summary>
        /// Gets or sets a target filename of crash report. The default filename consists of the date and time of
        /// exception throwing. You should define a name that will be unique to save the report to prevent
        /// overwriting other documents. Also the report file must have .html file extension.
        /// </summary>
        public string CrashReportFilename
        {
            get { return this.crashReportFilename; }
            set { this.crashReportFilename = value; }
        }

        /// <summary>
        /// Gets a path of crash report target file.
        /// </summary>
        public string CrashReportPath
        {
            // Both parts must be non-null, because Path.Combine throws on a null argument.
            get { return Path.Combine(this.CrashReportDirectory, this.CrashReportFilename); }
        }

        /// <summary>
        /// Gets or sets a user message to be added to the end of report file. It should contain useful information
        /// that will help to understand and to reproduce the exception. By default, no custom message is set.
        /// </summary>
        public string CustomMessage
        {
            get { return this.customMessage; }
            set { this.customMessage = value; }
        }

        /// <summary>
        /// Gets an exception to be reported when in crash.
        /// </summary>
        public Exception Exception
        {
            get { return this.exception; }
        }

        internal string BuildReportText()
        {
            var sb = new StringBuilder("<html>");
            sb.AppendLine(string.Format("<h2>{0} {1}</h2>", "Application", this.ApplicationTitle));
            sb.AppendLine(string.Format("<h2>{0} {1}</h2>", "DraneZo", this.LibraryVersion));
            sb.AppendLine(string.Format("<h2>{0} {1}</h2>", "Operating system", Environment.OSVersion));
            sb.AppendLine(string.Format("<h2>{0} {1}</h2>", "exception", this.GetException(this.Exception)));
            // A message made only of whitespace is left out of the report.
            if(this.CustomMessage != null && !string.IsNullOrEmpty(this.CustomMessage.Trim()))
                sb.AppendLine(string.Format("<h2>{0} {1}</h2>", "Comment", HttpUtility.HtmlEncode(this.CustomMessage.Trim())));

            sb.AppendLine("</html>");
            return sb.ToString();
        }

        /// <summary>
        /// Recursive: each InnerException is rendered inside an "(Inner Exception)" heading, so the
        /// nesting depth follows the exception chain.
        /// </summary>
        private string GetException(Exception exception)
        {
            var result = new StringBuilder();
            result.AppendLine(string.Format("<div><b>{0}:</b><p>{1}</p></div>", "Exception Type",
                                            HttpUtility.HtmlEncode(exception.GetType().ToString())));
            result.AppendLine(string.Format("<div><b>{0}:</b><p>{1}</p></div>", "Message",
                                            HttpUtility.HtmlEncode(exception.Message)));
            // A missing source or stack trace is shown as " (unknown)" rather than omitted, so
            // every level has the same four entries.
            if(exception.Source != null)
                result.AppendLine(string.Format("<div><b>{0}:</b><p>{1}</p></div>", "Source",
                                                HttpUtility.HtmlEncode(exception.Source)));
            else
                result.AppendLine(string.Format("<div><b>{0}:</b><p>{1}</p></div>", "Source", " (unknown)"));

            // Encoding comes before the replace, so the added <br> tags stay as markup. Only CRLF
            // line breaks become <br>.
            if(exception.StackTrace != null)
                result.AppendLine(string.Format("<div><b>{0}:</b><p>{1}</p></div>", "StackTrace Information",
                                                HttpUtility.HtmlEncode(exception.StackTrace)
                                                     .Replace("\r\n", "<br>\r\n")));
            else
                result.AppendLine(string.Format("<div><b>{0}:</b><p>{1}</p></div>", "StackTrace Information",
                                                " (unknown)"));

            if(exception.InnerException != null)
                result.AppendLine(string.Format("<h2>{0} {1}</h2>", "(Inner Exception)",
                                                this.GetException(exception.InnerException)));

            return result.ToString();
        }
    }
}
