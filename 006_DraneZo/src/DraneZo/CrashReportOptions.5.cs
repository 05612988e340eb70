using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

namespace DraneZo
{
	/// <summary>
	/// Contains the options for configure the crash report.
	/// </summary>
	public class CrashReportOptions
	{
		private string applicationTitle;

		private string crashReportDirectory;

		private string crashReportFilename;

		private string customMessage;

		private readonly Exception exception;

		private readonly string libraryVersion;

		/// <summary>
		/// Gets the name of the DraneZo(or the application that uses DraneZo) under which the monitoring process was started. This name will be used to generate the name of the crash report.
		/// </summary>
		public string ApplicationTitle
		{
			get
			{

				return this.applicationTitle;
			}
		}

		/// <summary>
		/// Gets the version of the DraneZo for .NET library.
		/// </summary>
		public string LibraryVersion
		{
			get
			{

				return this.libraryVersion;
			}
		}

		/// <summary>
		/// Gets or sets the directory where the report should be created. If the directory is not specified, the report is created in the directory where the executable file of your application is located. This property must not be null.
		/// </summary>
		public string CrashReportDirectory
		{
			get
			{

				return this.crashReportDirectory;
			}
			set
			{

				this.crashReportDirectory = value;
			}
		}

		/// <summary>
		/// Gets or sets the file name of the report. If the file name is not specified, the report file will be called "Prime_Error_CurrentDate_CurrentTime.htm". This property must not be null.
		/// </summary>
		public string CrashReportFilename
		{
			get
			{

				return this.crashReportFilename;
			}
			set
			{

				this.crashReportFilename = value;
			}
		}

		/// <summary>
		/// Gets the path to the crash report file.
		/// </summary>
		public string CrashReportPath
		{
			get
			{
				string crashReportDirectory = this.CrashReportDirectory;
				string crashReportFilename = this.CrashReportFilename;

				// Path.Combine throws ArgumentNullException if either part is null, and returns
				// the file name alone when it is already a rooted path.
				return Path.Combine(crashReportDirectory, crashReportFilename);
			}
		}

		/// <summary>
		/// Gets or sets the additional message to display in the error report.
		/// </summary>
		public string CustomMessage
		{
			get
			{

				return this.customMessage;
			}
			set
			{

				this.customMessage = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="P:DraneZo.CrashReportOptions.Exception" /> that need be reported.
		/// </summary>
		public Exception Exception
		{
			get
			{

				return this.exception;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.CrashReportOptions" /> class.
		/// </summary>
		/// <param name="exception">The <see cref="P:DraneZo.CrashReportOptions.Exception" /> that need be reported. This parameter must not be null.</param>
		public CrashReportOptions(Exception exception)
		{
			// DescribeException reads members of the exception with no null check of its own, so
			// the null has to be stopped here.
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			this.exception = exception;
			this.libraryVersion = "15.3.0.0";
			// The working directory is read once, at construction, so changing it later does not
			// move the report.
			this.CrashReportDirectory = Directory.GetCurrentDirectory();
			// Ticks counts 100-nanosecond intervals, so options created a moment apart get
			// different names. ToShortDateString follows the current culture, so the date part
			// differs between machines.
			this.CrashReportFilename = string.Format("Prime_{0}_{1}.html", System.DateTime.Today.ToShortDateString().Replace('/', '-'), System.DateTime.Now.Ticks);
			this.applicationTitle = "DraneZo for .NET";
			this.CustomMessage = string.Empty;
		}

		internal string CreateReport()
		{
			StringBuilder stringBuilder = new StringBuilder("<html><head><style>" +
				"p {color:black; font:10pt Arial;}" +
				"table {width:100%;padding:10px;border:1px solid black}" +
				"td {font:10pt Arial;text-align:left;padding:4px 10px}" +
				"th {font:10pt Arial;font-weight:bold;text-align:left;padding:4px 10px;border-top:1px solid black;border-bottom:1px solid black}" +
				".Data {font:10pt Courier New;text-align:left;padding:4px;border:1px solid black}" +
				".CommentTable {width:90%;font:10pt Arial;padding:20px;border:0;background-color:#F0F0E0;}" +
				".CommentData {font:10pt Arial;padding:20px;border:0;background-color:#F0F0E0;}" +
				"</style><title>Error Report</title></head><body><table Width='90%' Align=\"center\">");
			stringBuilder.AppendLine(string.Format("<tr><th>{0}:</th><td>{1}</td></tr>", "Application", this.ApplicationTitle));
			stringBuilder.AppendLine(string.Format("<tr><th>{0}:</th><td>{1}</td></tr>", "Library version", this.LibraryVersion));
			stringBuilder.AppendLine(string.Format("<tr><th>{0}:</th><td>{1}</td></tr>", "OS version", System.Environment.OSVersion));
			stringBuilder.AppendLine(string.Format("<tr><th>{0}:</th><td>{1}</td></tr>", "exception", this.DescribeException(this.Exception)));
			// A null CustomMessage adds no row. A message of only whitespace adds no
			// row.
			if (this.CustomMessage != null && !string.IsNullOrEmpty(this.CustomMessage.Trim()))
			{
				stringBuilder.AppendLine(string.Format("<tr><th>{0}:</th><td>{1}</td></tr>", "Additional information", HttpUtility.HtmlEncode(this.CustomMessage.Trim())));
			}
			stringBuilder.AppendLine("</table></body></html>");

			return stringBuilder.ToString();
		}

		private string DescribeException(Exception exception)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Every text taken from the exception is HTML-encoded, so markup characters in
			// messages or stack traces show as plain text.
			stringBuilder.AppendLine(string.Format("{0}: {1}<br>", "Type", HttpUtility.HtmlEncode(exception.GetType().ToString())));
			stringBuilder.AppendLine(string.Format("{0}: {1}<br>", "Message", HttpUtility.HtmlEncode(exception.Message)));
			if (exception.Source != null)
			{
				stringBuilder.AppendLine(string.Format("{0}: {1}<br>", "Source", HttpUtility.HtmlEncode(exception.Source)));
			}
			else
			{
				stringBuilder.AppendLine(string.Format("{0}: {1}<br>", "Source", "-"));
			}
			if (exception.StackTrace != null)
			{
				// Encoding runs before line breaks become <br> tags; the other order would escape
				// the tags themselves.
				stringBuilder.AppendLine(string.Format("{0}: {1}<br>", "Call Stack", HttpUtility.HtmlEncode(exception.StackTrace).Replace("\r\n", "<br>     ")));
			}
			else
			{
				// StackTrace is null for an exception that was created but never thrown.
				stringBuilder.AppendLine(string.Format("{0}: {1}<br>", "Call Stack", "-"));
			}
			// Recurses once per level of the InnerException chain, adding one nested block for
			// each wrapped exception.
			if (exception.InnerException != null)
			{
				stringBuilder.AppendLine(string.Format("<tr><th>{0}:</th><td>{1}</td></tr>", "-Inner Exception------------", this.DescribeException(exception.InnerException)));
			}

			return stringBuilder.ToString();
		}
	}
}
