/// <summary>
/// Logging contract for plain messages, debug messages, exceptions, and a message combined with an
/// exception.
/// </summary>
internal interface ILogger2
{
    void Log(string message);
    void LogWithException(string message, System.Exception exception);
    void LogException(System.Exception exception);
    void LogDebug(string message);
}
