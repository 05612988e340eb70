/// <summary>
/// Logger that also acts as a buffer sink, with five levels. Info and debug take a details string,
/// while warning, error and critical take an exception.
/// </summary>
internal interface ILogger : IBufferSink {
    void LogInfo(object source, string message, string details);
    void LogDebug(object source, string message, string details);
    void LogWarning(object source, string message, System.Exception exception);
    void LogError(object source, string message, System.Exception exception);
    void LogCritical(object source, string message, System.Exception exception);
}
