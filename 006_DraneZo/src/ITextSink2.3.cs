/// <summary>
/// Receives informational and warning text messages.
/// </summary>
internal interface ITextSink2
{
    void LogInfo(string message);
    void LogWarning(string message);
}
