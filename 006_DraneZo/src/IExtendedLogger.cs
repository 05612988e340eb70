/// <summary>
/// Logger extending vsl; every method takes an object first, and all but LogSource end with an
/// IGlyphMetrics, with strings, flags or typed values in between.
/// </summary>
internal interface IExtendedLogger : vsl
{
    /// <summary>
    /// LogEntry, LogEntryText, LogLevelFlag and LogSeverity each take an iwv right after the first
    /// string.
    /// </summary>
    void LogEntry(object arg0, string arg1, iwv arg2, IGlyphMetrics arg3);

    void LogTripleFlag(object arg0, string arg1, string arg2, string arg3, bool arg4, IGlyphMetrics arg5);

    void LogEntryText(object arg0, string arg1, iwv arg2, string arg3, IGlyphMetrics arg4);

    /// <summary>
    /// Flag variants, like LogOption, carry a bool just before the IGlyphMetrics.
    /// </summary>
    void LogFlag(object arg0, string arg1, string arg2, bool arg3, IGlyphMetrics arg4);

    /// <summary>
    /// Ten methods, LogText through LogProperty, share the signature object, string, string,
    /// IGlyphMetrics, so a call sent to the wrong one still compiles.
    /// </summary>
    void LogText(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogTextFlag(object arg0, string arg1, string arg2, bool arg3, IGlyphMetrics arg4);

    void LogDetail(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogNote(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogObject(object arg0, IGlyphMetrics arg1);

    void LogStep(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogStage(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogLevelFlag(object arg0, string arg1, iwv arg2, bool arg3, IGlyphMetrics arg4);

    /// <summary>
    /// LogRecord is the only method taking an aakd, after three strings.
    /// </summary>
    void LogRecord(object arg0, string arg1, string arg2, string arg3, aakd arg4, IGlyphMetrics arg5);

    void LogMessage(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    /// <summary>
    /// LogKey, LogLabel, LogTitle and LogName take just one string.
    /// </summary>
    void LogKey(object arg0, string arg1, IGlyphMetrics arg2);

    /// <summary>
    /// LogTag alone takes a tzz.
    /// </summary>
    void LogTag(object arg0, string arg1, tzz arg2, IGlyphMetrics arg3);

    void LogTriple(object arg0, string arg1, string arg2, string arg3, IGlyphMetrics arg4);

    void LogValue(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogItem(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogField(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogProperty(object arg0, string arg1, string arg2, IGlyphMetrics arg3);

    void LogOption(object arg0, string arg1, string arg2, bool arg3, IGlyphMetrics arg4);

    void LogLabel(object arg0, string arg1, IGlyphMetrics arg2);

    void LogTitle(object arg0, string arg1, IGlyphMetrics arg2);

    void LogSource(object arg0);

    void LogSeverity(object arg0, string arg1, iwv arg2, IGlyphMetrics arg3);

    void LogName(object arg0, string arg1, IGlyphMetrics arg2);
}
