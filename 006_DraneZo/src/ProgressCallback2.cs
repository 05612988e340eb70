/// <summary>
/// Progress delegate that takes current and total as longs plus a message, and returns a bool.
/// </summary>
internal delegate bool ProgressCallback2(long current, long total, string message);
