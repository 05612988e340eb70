/// <summary>
/// Declares a logger on top of IBaseWriter with many entry points that differ only in which fields
/// they take. Every method's first argument is the source object, and every method except ClearLog
/// takes an IOperatorSink as its final argument. A level of type rna is passed explicitly only
/// through LogEvent, LogWithLevel, LogEventFlagged and LogWithSource.
/// </summary>
internal interface IEventLogger : IBaseWriter
{
    /// <summary>
    /// Has the same parameter shape as LogWithSource: source, message, level and sink.
    /// </summary>
    void LogEvent(object source, string message, rna level, IOperatorSink sink);

    void LogFullEvent(object source, string name, string message, string details, bool flag, IOperatorSink sink);

    void LogWithLevel(object source, string message, rna level, string details, IOperatorSink sink);

    void LogFlagged(object source, string name, string message, bool flag, IOperatorSink sink);

    void LogMessage(object source, string name, string message, IOperatorSink sink);

    /// <summary>
    /// LogConditional and LogConditionalDetailed both take a bool condition with the same parameter
    /// types.
    /// </summary>
    void LogConditional(object source, string name, string message, bool condition, IOperatorSink sink);

    void LogWarning(object source, string name, string message, IOperatorSink sink);

    void LogError(object source, string name, string message, IOperatorSink sink);

    void LogObject(object source, IOperatorSink sink);

    void LogInfo(object source, string name, string message, IOperatorSink sink);

    void LogDebug(object source, string name, string message, IOperatorSink sink);

    void LogEventFlagged(object source, string message, rna level, bool flag, IOperatorSink sink);

    /// <summary>
    /// The only variant carrying a frq data argument, next to name, message and details.
    /// </summary>
    void LogDetailed(object source, string name, string message, string details, frq data, IOperatorSink sink);

    void LogTrace(object source, string name, string message, IOperatorSink sink);

    /// <summary>
    /// LogSimple, LogStart, LogBrief and LogWithContext all take just source, message and sink.
    /// </summary>
    void LogSimple(object source, string message, IOperatorSink sink);

    /// <summary>
    /// Adds a jib data argument to the basic message form.
    /// </summary>
    void LogWithData(object source, string message, jib data, IOperatorSink sink);

    void LogNamed(object source, string name, string message, string details, IOperatorSink sink);

    void LogNotice(object source, string name, string message, IOperatorSink sink);

    void LogCritical(object source, string name, string message, IOperatorSink sink);

    void LogAlert(object source, string name, string message, IOperatorSink sink);

    void LogEmergency(object source, string name, string message, IOperatorSink sink);

    void LogConditionalDetailed(object source, string name, string message, bool condition, IOperatorSink sink);

    void LogStart(object source, string message, IOperatorSink sink);

    void LogBrief(object source, string message, IOperatorSink sink);

    /// <summary>
    /// Takes only the source and, unlike every other member, no sink.
    /// </summary>
    void ClearLog(object source);

    void LogWithSource(object source, string message, rna level, IOperatorSink sink);

    void LogWithContext(object source, string message, IOperatorSink sink);
}
