/// <summary>
/// Accepts every log call at every level and discards it, so callers can pass it wherever an
/// ILogger is required but no output is wanted.
/// </summary>
internal sealed class NullLogger2 : ILogger, IBufferSink {
    public void LogInfo(object sender, string message, string details) {
    }
    public void LogDebug(object sender, string message, string details) {
    }
    public void LogWarning(object sender, string message, System.Exception exception) {
    }
    public void LogError(object sender, string message, System.Exception exception) {
    }
    public void LogCritical(object sender, string message, System.Exception exception) {
    }
}
