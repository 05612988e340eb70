/*
 * Declares logging contracts built on IWriterBase: a record logger for lexer transitions and
 * character-level messages, a diagnostic logger for file, IO, XML and general failures, and a
 * detailed logger for file, network, query, task and metric events. Every method on these three
 * loggers takes the sender object as its first argument. A separate recovery log exposes its lines
 * and offers recover and trim operations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal interface IRecordLogger : IWriterBase
{
    void LogTransition(object sender, LexerState from, LexerState to);
    void LogError(object sender, string message, Exception exception);
    void LogCharacter(object sender, char character, string message);
    void LogInfo(object sender, string message);
    void LogWarning(object sender, string message);
}

internal interface IDiagnosticLogger : IWriterBase
{
    /// <summary>
    /// FileNotFoundException derives from IOException, so a caller holding one could pass it to
    /// either LogFileNotFound or LogIoError. Which overload runs depends on the method name chosen,
    /// not on the exception's runtime type.
    /// </summary>
    void LogFileNotFound(object sender, string path, FileNotFoundException exception, IRangeInfo range);
    void LogFailure(object sender, string message, Exception exception, IRangeInfo range);
    void LogIoError(object sender, string path, IOException exception, IRangeInfo range);
    void LogException(object sender, Exception exception);
    void LogError(object sender, string message, Exception exception, IRangeInfo range);
    void LogContext(object sender, IRangeInfo range);
    void LogXmlError(object sender, XmlDocument document, string message, Exception exception);
    void LogXmlDocument(object sender, XmlDocument document, string message);
    void LogMessage(object sender, string message);
    void LogEvent(object sender);
    void LogNotice(object sender, string message);
}

internal interface IDetailedLogger : IWriterBase
{
    /// <summary>
    /// Every method here except LogBegin ends with an IRangeInfo parameter, so nearly every entry
    /// can carry a range.
    /// </summary>
    void LogFileOpen(object sender, string path, HostPortParser host, IRangeInfo range);
    void LogFileRead(object sender, string path, string name, string content, bool succeeded, IRangeInfo range);
    void LogFileWrite(object sender, string path, HostPortParser host, string content, IRangeInfo range);
    void LogConnection(object sender, string address, string message, bool succeeded, IRangeInfo range);
    void LogRequest(object sender, string address, string message, IRangeInfo range);
    void LogResponse(object sender, string address, string message, bool succeeded, IRangeInfo range);
    void LogQuery(object sender, string query, string message, IRangeInfo range);
    void LogCommand(object sender, string command, string message, IRangeInfo range);
    void LogEnd(object sender, IRangeInfo range);
    void LogSession(object sender, string session, string message, IRangeInfo range);
    void LogProcess(object sender, string process, string message, IRangeInfo range);
    void LogFileAccess(object sender, string path, HostPortParser host, bool succeeded, IRangeInfo range);
    void LogTask(object sender, string task, string name, string message, LoggedTaskState state, IRangeInfo range);
    void LogEventEntry(object sender, string name, string message, IRangeInfo range);
    void LogAction(object sender, string action, IRangeInfo range);
    void LogState(object sender, string message, BindingException exception, IRangeInfo range);
    /// <summary>
    /// The value and unit both arrive as strings, so callers format any numbers before logging
    /// them.
    /// </summary>
    void LogMetric(object sender, string name, string value, string unit, IRangeInfo range);
    void LogTrace(object sender, string name, string message, IRangeInfo range);
    void LogDebug(object sender, string name, string message, IRangeInfo range);
    void LogVerbose(object sender, string name, string message, IRangeInfo range);
    void LogWarning(object sender, string name, string message, IRangeInfo range);
    void LogTransfer(object sender, string source, string target, bool succeeded, IRangeInfo range);
    void LogAlert(object sender, string message, IRangeInfo range);
    void LogNoticeEntry(object sender, string message, IRangeInfo range);
    void LogBegin(object sender);
    void LogFileClose(object sender, string path, HostPortParser host, IRangeInfo range);
    void LogError(object sender, string message, IRangeInfo range);
}

internal interface IRecoveryLog
{
    /// <summary>
    /// The property has a getter only, which stops callers from replacing the list. The
    /// List&lt;string&gt; it returns is still mutable, however, so callers can add or remove lines
    /// directly.
    /// </summary>
    List<string> Log
    {
        get;
    }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
