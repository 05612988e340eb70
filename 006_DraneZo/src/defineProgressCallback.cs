/// <summary>
/// Receives the current and total counts as long values plus a message, and returns a bool.
/// </summary>
internal delegate bool ProgressCallback(long current, long total, string message);
