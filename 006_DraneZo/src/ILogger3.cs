/// <summary>
/// Logger taking a message, an exception or both, with a separate trace call.
/// </summary>
internal interface ILogger3 {
    void Log(string message);
    void Log(string message, System.Exception exception);
    void Log(System.Exception exception);
    void Trace(string message);
}
