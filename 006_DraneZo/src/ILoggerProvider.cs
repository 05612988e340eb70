/// <summary>
/// Hands out an ILogger3 to callers that need one.
/// </summary>
internal interface ILoggerProvider {
    ILogger3 GetLogger();
}
