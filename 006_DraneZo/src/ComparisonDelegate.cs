/// <summary>
/// Predicate over two long values and a string that returns a Boolean.
/// </summary>
internal delegate bool ComparisonDelegate(long p0, long p1, string p2);
