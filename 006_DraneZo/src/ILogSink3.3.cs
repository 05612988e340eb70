/// <summary>
/// Sender-scoped logging sink that records eov transitions, errors with exceptions, single
/// characters with a message, plain messages and warnings.
/// </summary>
internal interface ILogSink3 {
    void LogTransition(object sender, eov from, eov to);
    void LogError(object sender, string message, System.Exception exception);
    void LogCharacter(object sender, char character, string message);
    void LogMessage(object sender, string message);
    void LogWarning(object sender, string message);
}
