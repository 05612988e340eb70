namespace DraneZo
{
	using System;
	using System.IO;
	using System.Web;
	using System.Text;

	/// <summary>
	/// Describes a property of generated crash report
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
		/// Initializes a new instance of the <see cref="CrashReportOptions"/> class
		/// </summary>
		public CrashReportOptions(Exception exception)
		{
			// The exception is required, so Exception and the top-level report never deal with
			// null.
			if(exception == null)
			{
				throw new ArgumentNullException(MessageLookup.GetString(1581169615));
			}
			_exception = exception;
			_libraryVersion = MessageLookup.GetString(1581169631);

			// Captured once at construction, so later changes to the current directory do not move
			// the report.
			CrashReportDirectory = Directory.GetCurrentDirectory();
			// The tick count keeps reports made in the same process apart, unless two are created
			// within one tick.
			CrashReportFilename = string.Format(MessageLookup.GetString(1581169645), DateTime.Today.ToShortDateString().Replace('/', '-').Replace('\\', '-'), DateTime.Now.Ticks);
			_applicationTitle = MessageLookup.GetString(1581222764);
			// Starts empty; BuildReport leaves a null or empty message out.
			CustomMessage = string.Empty;
		}

		/// <summary>
		/// Gets an application title.
		/// </summary>
		public string ApplicationTitle
		{
			get { return _applicationTitle; }
		}

		/// <summary>
		/// Gets a library version.
		/// </summary>
		public string LibraryVersion
		{
			get { return _libraryVersion; }
		}

		/// <summary>
		/// Gets or sets a report directory.
		/// </summary>
		/// <value>The report directory.</value>
		public string CrashReportDirectory
		{
			get { return _crashReportDirectory; }
			set { _crashReportDirectory = value; }
		}

		/// <summary>
		/// Gets or sets a report file name.
		/// </summary>
		/// <value>The report file name.</value>
		public string CrashReportFilename
		{
			get { return _crashReportFilename; }
			set { _crashReportFilename = value; }
		}

		/// <summary>
		/// Gets an entire path to the crash report.
		/// </summary>
		public string CrashReportPath
		{
			// If CrashReportFilename is a rooted path, Path.Combine ignores the directory.
			get { return Path.Combine(CrashReportDirectory, CrashReportFilename); }
		}

		/// <summary>
		/// Gets or sets a custom message which is sent with report.
		/// </summary>
		public string CustomMessage
		{
			get { return _customMessage; }
			set { _customMessage = value; }
		}

		/// <summary>
		/// Gets the exception.
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
		}

		/// <summary>
		/// Creates the crash report.
		/// </summary>
		/// <returns>The report.</returns>
		internal string BuildReport()
		{
			var report = new StringBuilder(MessageLookup.GetString(1581169650));
			report.AppendLine(string.Format(MessageLookup.GetString(1581155833), MessageLookup.GetString(1581155384), ApplicationTitle));
			report.AppendLine(string.Format(MessageLookup.GetString(1581155833), MessageLookup.GetString(1581155521), LibraryVersion));
			report.AppendLine(string.Format(MessageLookup.GetString(1581155833), MessageLookup.GetString(1581155560), Environment.OSVersion));
			report.AppendLine(string.Format(MessageLookup.GetString(1581155833), MessageLookup.GetString(1581169615), GetReport(Exception)));
			// A message that is empty or only whitespace is left out.
			if (CustomMessage != null && !string.IsNullOrEmpty(CustomMessage.Trim()))
				report.AppendLine(string.Format(MessageLookup.GetString(1581155833), MessageLookup.GetString(1581155579), HttpUtility.HtmlEncode(CustomMessage.Trim())));
			report.AppendLine(MessageLookup.GetString(1581155457));
			return report.ToString();
		}

		/// <summary>
		/// Gets the report.
		/// </summary>
		/// <param name="thisException">This exception.</param>
		/// <returns>The report.</returns>
		private string GetReport(Exception thisException)
        {
			var report = new StringBuilder();
			// Text taken from the exception is HTML-encoded before it is placed in the report.
			report.AppendLine(string.Format(MessageLookup.GetString(1581155500), MessageLookup.GetString(1581156296), HttpUtility.HtmlEncode(thisException.GetType().ToString())));
			report.AppendLine(string.Format(MessageLookup.GetString(1581155500), MessageLookup.GetString(1581156311), HttpUtility.HtmlEncode(thisException.Message)));
			// A missing source or stack trace gets a fixed placeholder instead of being skipped,
			// so every level has the same lines. StackTrace is null for an exception that was
			// never thrown.
			if(thisException.Source != null)
            {
				report.AppendLine(string.Format(MessageLookup.GetString(1581155500), MessageLookup.GetString(1580252030), HttpUtility.HtmlEncode(thisException.Source)));
			}
            else
            {
				report.AppendLine(string.Format(MessageLookup.GetString(1581155500), MessageLookup.GetString(1580252030), MessageLookup.GetString(1581156323)));
			}

			if (thisException.StackTrace != null)
            {
				report.AppendLine(string.Format(MessageLookup.GetString(1581155500), MessageLookup.GetString(1581156339), HttpUtility.HtmlEncode(thisException.StackTrace).Replace(MessageLookup.GetString(1580694430), MessageLookup.GetString(1581169916))));
            }
            else
            {
				report.AppendLine(string.Format(MessageLookup.GetString(1581155500), MessageLookup.GetString(1581156339), MessageLookup.GetString(1581156253)));
			}

			if(thisException.InnerException != null)
			{
				// Recurses along InnerException, nesting one section per level. Only
				// InnerException is followed, so an AggregateException contributes just its first
				// inner exception.
				report.AppendLine(string.Format(MessageLookup.GetString(1581155833), MessageLookup.GetString(1581156264), GetReport(thisException.InnerException)));
			}

			return report.ToString();
		}
	}
}
