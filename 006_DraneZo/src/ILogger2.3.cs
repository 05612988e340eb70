/// <summary>
/// Logs a message, an exception or both, and logs warnings through a separate method.
/// </summary>
internal interface ILogger2
{
    void Log(string message);
    void Log(string message, System.Exception exception);
    void Log(System.Exception exception);
    void LogWarning(string message);
}
