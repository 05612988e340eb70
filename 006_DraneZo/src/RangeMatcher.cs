/// <summary>
/// Tests a string value against a start and end range given as longs.
/// </summary>
internal delegate bool RangeMatcher(long start, long end, string value);
