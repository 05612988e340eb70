/// <summary>
/// Derives log scopes by attaching a logger, copying or forking, and each of these returns an
/// ILogScope.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface ILogScope {
    ILogScope WithLogger(Microsoft.Extensions.Logging.ILogger logger);
    ILogScope Copy();
    ILogScope Fork();
}
