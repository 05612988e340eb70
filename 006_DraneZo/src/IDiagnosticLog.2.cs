/// <summary>
/// Logging sink whose methods all take the sender first, followed by a pair of values, an error
/// with its exception, a character with a message, or a plain message.
/// </summary>
internal interface IDiagnosticLog {
    void LogPair(object sender, LogValue first, LogValue second);
    void LogError(object sender, string message, System.Exception exception);
    void LogChar(object sender, char value, string message);
    void LogInfo(object sender, string message);
    void LogMessage(object sender, string message);
}
