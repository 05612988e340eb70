/// <summary>
/// Delegate taking two long values and a string, returning a boolean result.
/// </summary>
internal delegate bool CompareHandler(long p0, long p1, string p2);
