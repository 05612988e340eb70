/// <summary>
/// Progress shape that takes two longs and a string and returns a bool.
/// </summary>
internal delegate bool ProgressHandler(long p0, long p1, string p2);
