/// <summary>
/// Logging sink that receives the sender with each call: value changes, errors with exceptions,
/// characters, information and warnings.
/// </summary>
internal interface IDiagnosticLog
{
    void LogChange(object sender, global::aatq oldValue, global::aatq newValue);
    void LogError(object sender, string message, global::System.Exception error);
    void LogChar(object sender, char character, string message);
    void LogInfo(object sender, string message);
    void LogWarning(object sender, string message);
}
