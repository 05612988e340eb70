/// <summary>
/// Extends ILogBase with sender-scoped levels: info and warning take a details string, while error,
/// debug and fatal take an exception instead.
/// </summary>
internal interface IMessageLog : ILogBase {
    void LogInfo(object sender, string message, string details);
    void LogWarning(object sender, string message, string details);
    void LogError(object sender, string message, System.Exception exception);
    void LogDebug(object sender, string message, System.Exception exception);
    void LogFatal(object sender, string message, System.Exception exception);
}
