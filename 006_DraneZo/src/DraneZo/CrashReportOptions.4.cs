/*
 * Collects what a crash report needs (the exception, a title, a library version, a target
 * directory and filename, and an optional message) and turns it into one block of text. The
 * constructor gives every field a default, so an instance is usable at once; callers may then
 * change the directory, filename or message through the setters. BuildReport reads the properties
 * when it is called and hands the exception part to DescribeException, which walks the
 * inner-exception chain recursively. Text taken from the exception or the caller goes through
 * HttpUtility.HtmlEncode before it is inserted.
 */
using System;
using System.IO;
using System.Text;
using System.Web;

namespace DraneZo;

/// <summary>
/// Represents the crash report options.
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
	/// Creates an instance of CrashReportOptions with the specified exception.
	/// </summary>
	/// <param name="exception">The application exception.</param>
	public CrashReportOptions(Exception exception)
	{
		// A null exception is rejected here, so BuildReport and DescribeException can read
		// Exception without a null check.
		if (exception == null)
		{
			throw new ArgumentNullException(StringTable2.GetString2(2121743128));
		}
		this.exception = exception;
		libraryVersion = StringTable2.GetString2(2121743112);
		CrashReportDirectory = Directory.GetCurrentDirectory();
		// The default filename uses the short date with '/' swapped for '-', because Path.Combine
		// in CrashReportPath would otherwise read a slash as a directory separator.
		// DateTime.Now.Ticks is added so that reports written on the same day get different names.
		CrashReportFilename = string.Format(StringTable2.GetString2(2121743222), DateTime.Today.ToShortDateString().Replace('/', '-'), DateTime.Now.Ticks);
		applicationTitle = StringTable2.GetString2(2121779962);
		CustomMessage = string.Empty;
	}

	/// <summary>
	/// Gets the application title.
	/// </summary>
	public string ApplicationTitle
	{
		get
		{
			CrashReportOptions crashReportOptions = this;
			return crashReportOptions.applicationTitle;
		}
	}

	/// <summary>
	/// Gets the library version.
	/// </summary>
	public string LibraryVersion
	{
		get
		{
			CrashReportOptions crashReportOptions = this;
			return crashReportOptions.libraryVersion;
		}
	}

	/// <summary>
	/// Gets or sets the crash report save directory.
	/// </summary>
	public string CrashReportDirectory
	{
		get
		{
			CrashReportOptions crashReportOptions = this;
			return crashReportOptions.crashReportDirectory;
		}
		set
		{
			crashReportDirectory = value;
		}
	}

	/// <summary>
	/// Gets or sets the filename of the crash report file.
	/// </summary>
	public string CrashReportFilename
	{
		get
		{
			CrashReportOptions crashReportOptions = this;
			return crashReportOptions.crashReportFilename;
		}
		set
		{
			crashReportFilename = value;
		}
	}

	/// <summary>
	/// Save crash report path.
	/// </summary>
	public string CrashReportPath => Path.Combine(CrashReportDirectory, CrashReportFilename);

	/// <summary>
	/// Gets or sets a custom message added to the report.
	/// </summary>
	public string CustomMessage
	{
		get
		{
			CrashReportOptions crashReportOptions = this;
			return crashReportOptions.customMessage;
		}
		set
		{
			customMessage = value;
		}
	}

	/// <summary>
	/// Gets the exception.
	/// </summary>
	public Exception Exception
	{
		get
		{
			CrashReportOptions crashReportOptions = this;
			return crashReportOptions.exception;
		}
	}

	/// <summary>
	/// Starts from a seed string and adds one line per item, each built from the same two-slot
	/// template of label and value; the exception line embeds the whole multi-line output of
	/// DescribeException. The custom message is added only when it is non-empty after trimming, so
	/// null, empty and whitespace-only messages are left out.
	/// </summary>
	internal string BuildReport()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable2.GetString2(2121743189));
		stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743722), StringTable2.GetString2(2121743403), ApplicationTitle));
		stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743722), StringTable2.GetString2(2121743362), LibraryVersion));
		stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743722), StringTable2.GetString2(2121743483), Environment.OSVersion));
		stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743722), StringTable2.GetString2(2121743128), DescribeException(Exception)));
		if (!string.IsNullOrEmpty(CustomMessage?.Trim()))
		{
			stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743722), StringTable2.GetString2(2121743468), HttpUtility.HtmlEncode(CustomMessage.Trim())));
		}
		stringBuilder.AppendLine(StringTable2.GetString2(2121743426));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Describes one exception as type, message, source and stack-trace lines, each HTML-encoded,
	/// using a template other than the one BuildReport uses. A missing Source or StackTrace gets
	/// fixed fallback text instead of an empty value.
	/// </summary>
	private string DescribeException(Exception ex)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743543), StringTable2.GetString2(2121744155), HttpUtility.HtmlEncode(ex.GetType().ToString())));
		stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743543), StringTable2.GetString2(2121744240), HttpUtility.HtmlEncode(ex.Message)));
		if (ex.Source != null)
		{
			stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743543), StringTable2.GetString2(2121847103), HttpUtility.HtmlEncode(ex.Source)));
		}
		else
		{
			stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743543), StringTable2.GetString2(2121847103), StringTable2.GetString2(2121744228)));
		}
		if (ex.StackTrace != null)
		{
			// The stack trace is encoded first and one table string is then replaced by another,
			// so the replacement runs on the encoded text and not on the raw trace.
			stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743543), StringTable2.GetString2(2121744212), HttpUtility.HtmlEncode(ex.StackTrace).Replace(StringTable2.GetString2(2122252492), StringTable2.GetString2(2121729416))));
		}
		else
		{
			stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743543), StringTable2.GetString2(2121744212), StringTable2.GetString2(2121744198)));
		}
		// Recursion follows InnerException until it is null: an exception with two nested inner
		// exceptions produces three descriptions, each inner one embedded in its parent's line.
		if (ex.InnerException != null)
		{
			stringBuilder.AppendLine(string.Format(StringTable2.GetString2(2121743722), StringTable2.GetString2(2121744315), DescribeException(ex.InnerException)));
		}
		return stringBuilder.ToString();
	}
}
