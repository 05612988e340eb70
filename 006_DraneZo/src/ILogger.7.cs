/// <summary>
/// Logging sink that takes a source object on every call: a call with two dfk values, errors with
/// exceptions, characters, info and warnings.
/// </summary>
internal interface ILogger
{
    void Log(object source, dfk from, dfk to);
    void LogError(object source, string message, System.Exception exception);
    void LogChar(object source, char value, string message);
    void LogInfo(object source, string message);
    void LogWarning(object source, string message);
}
