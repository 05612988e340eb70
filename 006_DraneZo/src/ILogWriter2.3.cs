/// <summary>
/// Log writer with one method per level: trace, verbose, debug, info, warning and error. It also
/// has tagged forms, some of which add an index, a value or a bool flag. Every method takes its
/// message as an object and ends with an ISourceSpan.
/// </summary>
internal interface ILogWriter2 : xlz
{
    void WriteTrace(object message, ISourceSpan span);

    void WriteVerbose(object message, ISourceSpan span);

    void Write(object message, string tag, ISourceSpan span);

    void WriteError(object message, string tag, ISourceSpan span);

    void WriteWarning(object message, ISourceSpan span);

    void WriteInfo(object message, ISourceSpan span);

    void WriteAt(object message, string tag, int index, ISourceSpan span);

    void WriteDebug(object message, ISourceSpan span);
    void WriteTagged(object message, string tag, ISourceSpan span);

    void WriteTaggedAt(object message, string tag, int index, ISourceSpan span);

    void WriteValueAt(object message, string tag, object value, int index, ISourceSpan span);

    void WriteFlag(object message, string tag, bool flag, ISourceSpan span);
}
