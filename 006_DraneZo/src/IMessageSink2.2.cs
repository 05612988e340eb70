/// <summary>
/// Sink for text messages, with separate calls for normal messages and error messages.
/// </summary>
internal interface IMessageSink2
{
    void Log(string message);
    void LogError(string message);
}
