/// <summary>
/// Reports current and total as longs plus a message, and returns a bool.
/// </summary>
internal delegate bool ProgressCallback(long current, long total, string message);
