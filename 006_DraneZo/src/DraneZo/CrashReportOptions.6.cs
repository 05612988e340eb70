/*
 * Collects what a crash report needs and renders it as one HTML page. The constructor takes the
 * required exception and fills defaults for the title, version, output directory, file name and an
 * empty custom message. Callers may change the directory, file name and message before BuildReport
 * runs. BuildReport writes fixed header lines, then hands the exception to GetExceptionReport,
 * which recurses through the inner-exception chain. It appends the custom message last, and only
 * when the message has text.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;

namespace DraneZo
{
    /// <summary>
    /// Represent the information about a crash report.
    /// </summary>
	public class CrashReportOptions
    {
        private string productTitle;

        private string crashReportDirectory;

        private string crashReportFilename;

        private string message;

        private readonly Exception exception;

        private readonly string version;
        
		public CrashReportOptions(Exception exception)
        {
            // A null exception is rejected at once because BuildReport and GetExceptionReport
            // dereference it without further checks.
            if (exception == null)
                throw new ArgumentNullException("Exception");

            this.exception = exception;
            this.version = "25.4.0";

            // The directory is captured when the object is created, so a later change of working
            // directory does not move the report unless this property is set again.
            this.CrashReportDirectory = Directory.GetCurrentDirectory();
            // The pieces of today's short date that lie between invalid file-name characters are
            // joined with hyphens, so a date written with slashes becomes hyphen-separated; the
            // current tick count is then appended to tell apart reports from the same day.
            this.CrashReportFilename = string.Format("{0}-{1}.aspose_crash_report.html", string.Join("-", DateTime.Today.ToShortDateString().Split(Path.GetInvalidFileNameChars())), DateTime.Now.Ticks);
            
            this.productTitle="DraneZo";
            this.CustomMessage = string.Empty;
        }

        public string ApplicationTitle => this.productTitle;

        public string LibraryVersion => this.version;

        public string CrashReportDirectory
        {
            get { return this.crashReportDirectory; }
            set { this.crashReportDirectory = value; }
        }

        public string CrashReportFilename
        {
            get { return this.crashReportFilename; }
            set { this.crashReportFilename = value; }
        }

        /// <summary>
        /// Recomputed on every read, so it follows any later change to the directory or file name.
        /// </summary>
        public string CrashReportPath => Path.Combine(this.CrashReportDirectory, this.CrashReportFilename);

        public string CustomMessage
        {
            get { return this.message; }
            set { this.message = value; }
        }

        public Exception Exception => this.exception;

        internal string BuildReport()
        {
            StringBuilder sb = new StringBuilder("<html><body><h1>Aspose product crash report</h1>");
            sb.AppendLine(string.Format("<p><b>{0}:</b>&nbsp;{1}</p>", "Application title", this.ApplicationTitle));
            sb.AppendLine(string.Format("<p><b>{0}:</b>&nbsp;{1}</p>", "Library version", this.LibraryVersion));
            sb.AppendLine(string.Format("<p><b>{0}:</b>&nbsp;{1}</p>", "OS version", Environment.OSVersion));
            sb.AppendLine(string.Format("<p><b>{0}:</b>&nbsp;{1}</p>", "Exception", GetExceptionReport(this.Exception)));

            // A null, empty or whitespace-only message adds no section; otherwise the message is
            // trimmed and HTML-encoded.
            if (!string.IsNullOrWhiteSpace(this.CustomMessage))
                sb.AppendLine(string.Format("<p><b>{0}:</b>&nbsp;{1}</p>", "Custom message", HttpUtility.HtmlEncode(this.CustomMessage.Trim())));
            
            sb.AppendLine("</body></html>");
            return sb.ToString();
        }

        private string GetExceptionReport(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("<p style=\"color: DarkRed; font-weight: bold;\">&nbsp;&gt;{0}:</p><p>{1}</p>", "Type", HttpUtility.HtmlEncode(ex.GetType().ToString())));
            sb.AppendLine(string.Format("<p style=\"color: DarkRed; font-weight: bold;\">&nbsp;&gt;{0}:</p><p>{1}</p>", "Message", HttpUtility.HtmlEncode(ex.Message)));

            if (ex.Source != null)
                sb.AppendLine(string.Format("<p style=\"color: DarkRed; font-weight: bold;\">&nbsp;&gt;{0}:</p><p>{1}</p>", "Source", HttpUtility.HtmlEncode(ex.Source)));
            else
                sb.AppendLine(string.Format("<p style=\"color: DarkRed; font-weight: bold;\">&nbsp;&gt;{0}:</p><p>{1}</p>", "Source", "No source available"));

            // The trace is encoded first and only then has CRLF pairs turned into br tags, so the
            // inserted tags are not escaped themselves.
            if (ex.StackTrace != null)
                sb.AppendLine(string.Format("<p style=\"color: DarkRed; font-weight: bold;\">&nbsp;&gt;{0}:</p><p>{1}</p>", "StackTrace", HttpUtility.HtmlEncode(ex.StackTrace).Replace("\r\n", "<br>")));
            else
                sb.AppendLine(string.Format("<p style=\"color: DarkRed; font-weight: bold;\">&nbsp;&gt;{0}:</p><p>{1}</p>", "StackTrace", "No stack trace available"));

            // Each inner exception adds one nested block, so a chain of three exceptions yields
            // three Type/Message sections nested inside each other.
            if (ex.InnerException != null)
                sb.AppendLine(string.Format("<p><b>{0}:</b>&nbsp;{1}</p>", "InnerException", GetExceptionReport(ex.InnerException)));

            return sb.ToString();
        }
    }
}
