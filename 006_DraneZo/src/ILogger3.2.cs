/*
 * Logging sink extending IErrorSink; every call takes a source object first. LogFileNotFound,
 * LogError, LogIOError and LogFailure then take a message, an exception and an IMeasurementInfo.
 * Their exception types differ: FileNotFoundException, general Exception, IOException and
 * Exception.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;

internal interface ILogger3 : IErrorSink
{
	void LogFileNotFound(object p0, string p1, FileNotFoundException p2, IMeasurementInfo p3);

	void LogError(object p0, string p1, Exception p2, IMeasurementInfo p3);

	void LogIOError(object p0, string p1, IOException p2, IMeasurementInfo p3);

	/// <summary>
	/// Takes only the source and the exception, with no message.
	/// </summary>
	void LogException(object p0, Exception p1);

	void LogFailure(object p0, string p1, Exception p2, IMeasurementInfo p3);

	void LogContext(object p0, IMeasurementInfo p1);

	/// <summary>
	/// The XML calls carry the XmlDocument itself beside the message.
	/// </summary>
	void LogXmlError(object p0, XmlDocument p1, string p2, Exception p3);

	void LogXml(object p0, XmlDocument p1, string p2);

	void LogMessage(object p0, string p1);

	void LogEnd(object p0);

	void LogStart(object p0, string p1);
}
