/// <summary>
/// Logs an object message with a source span, and has an overload that also takes a line and a
/// column.
/// </summary>
internal interface ILogSink2 : xlz
{
    void Log(object message, ISourceSpan span);

    void Log(object message, int line, int column, ISourceSpan span);
}
