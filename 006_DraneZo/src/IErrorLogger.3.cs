/*
 * Extends ILogSink with eleven logging methods, each taking the sender object first. The overloads
 * add a path with a FileNotFoundException or an IOException, a message with an Exception, an
 * IErrorContext, or an XmlDocument with a message.
 */
using System;
using System.IO;
using System.Xml;

internal interface IErrorLogger : ILogSink
{
	void LogError(object sender, string path, FileNotFoundException exception, IErrorContext context);

	void LogError(object sender, string message, Exception exception, IErrorContext context);

	void LogError(object sender, string path, IOException exception, IErrorContext context);

	void LogException(object sender, Exception exception);

	/// <summary>
	/// LogError2 has the same parameter list as the LogError overload two members above, so C#
	/// requires it to have a separate name.
	/// </summary>
	void LogError2(object sender, string message, Exception exception, IErrorContext context);

	void LogError(object sender, IErrorContext context);

	void LogError(object sender, XmlDocument document, string message, Exception exception);

	void LogError(object sender, XmlDocument document, string message);

	void LogError(object sender, string message);

	void LogError(object sender);

	/// <summary>
	/// Shares its parameters with LogError(object, string), which is why it needs the distinct name
	/// LogError2.
	/// </summary>
	void LogError2(object sender, string message);
}
