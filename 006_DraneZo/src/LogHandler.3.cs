/// <summary>
/// Delegate that receives one log message string.
/// </summary>
internal delegate void LogHandler(string message);
