using System;

/// <summary>
/// Debug and info calls carry text details, while warning, error and fatal calls carry an exception
/// instead.
/// </summary>
internal interface ILogSink : IEventSink
{
    void LogDebug(object source, string message, string details);

    void LogInfo(object source, string message, string details);

    void LogWarning(object source, string message, Exception exception);

    void LogError(object source, string message, Exception exception);

    void LogFatal(object source, string message, Exception exception);
}
