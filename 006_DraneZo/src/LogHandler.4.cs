/// <summary>
/// Delegate receiving one log message string; ILogHandlerSource adds and removes these.
/// </summary>
internal delegate void LogHandler(string message);
