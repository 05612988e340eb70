/*
 * Receives diagnostics from any component, each call naming the source object first. Separate
 * methods cover missing files, I/O errors, general errors and warnings, which also take a message
 * or path, an exception and an IDimensions2 value. XML variants carry the affected XmlDocument,
 * and plain calls report a message, a notice, a bare exception, a failure or completion. The
 * interface also extends ITypeResolver.
 */
using System;
using System.IO;
using System.Xml;

internal interface IErrorReporter : ITypeResolver
{
	void ReportFileNotFound(object source, string path, FileNotFoundException exception, IDimensions2 dimensions);

	void ReportError(object source, string message, Exception exception, IDimensions2 dimensions);

	void ReportIOError(object source, string path, IOException exception, IDimensions2 dimensions);

	void ReportException(object source, Exception exception);

	void ReportWarning(object source, string message, Exception exception, IDimensions2 dimensions);

	void ReportFailure(object source, IDimensions2 dimensions);

	void ReportXmlError(object source, XmlDocument document, string message, Exception exception);

	void ReportXml(object source, XmlDocument document, string message);

	void ReportMessage(object source, string message);

	void ReportDone(object source);

	void ReportNotice(object source, string message);
}
