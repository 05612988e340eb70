/// <summary>
/// Callback delegate that receives a single log message string.
/// </summary>
internal delegate void LogHandler(string message);
