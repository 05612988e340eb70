/// <summary>
/// Declares a delegate that takes one string message and returns nothing.
/// </summary>
internal delegate void LogHandler(string message);
