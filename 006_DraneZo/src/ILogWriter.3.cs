/// <summary>
/// Logging contract extending jae with five levels; trace and debug take two strings after the
/// source object, while error, warning and fatal take a message and an Exception.
/// </summary>
internal interface ILogWriter : jae
{
    void LogTrace(object p0, string p1, string p2);

    void LogDebug(object p0, string p1, string p2);

    void LogError(object p0, string p1, System.Exception p2);

    void LogWarning(object p0, string p1, System.Exception p2);

    void LogFatal(object p0, string p1, System.Exception p2);
}
