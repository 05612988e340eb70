/*
 * Event-based reporting sink for file and XML loading problems and progress. Every method takes
 * the sender first; five pair a path with an exception, and five carry an IRangeInfo state helper.
 */
using System;
using System.IO;
using System.Xml;

internal interface IErrorReporter : IEventBase
{
	/// <summary>
	/// FileNotFoundException and IOException get dedicated reports, while ReportError and
	/// ReportLoadError accept any Exception.
	/// </summary>
	void ReportFileNotFound(object sender, string path, FileNotFoundException error, IRangeInfo stateHelper);

	void ReportError(object sender, string path, Exception error, IRangeInfo stateHelper);

	void ReportIOError(object sender, string path, IOException error, IRangeInfo stateHelper);

	void ReportException(object sender, Exception error);

	void ReportLoadError(object sender, string path, Exception error, IRangeInfo stateHelper);

	void ReportStatus(object sender, IRangeInfo stateHelper);

	/// <summary>
	/// The XmlDocument overloads carry the loaded document alongside its path.
	/// </summary>
	void ReportDocumentError(object sender, XmlDocument xmlDocument, string path, Exception error);

	void ReportDocument(object sender, XmlDocument xmlDocument, string path);

	void ReportName(object sender, string path);

	void ReportCompleted(object sender);

	void ReportMessage(object sender, string error);
}
