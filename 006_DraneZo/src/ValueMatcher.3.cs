/// <summary>
/// Decides whether a string value matches, given a span from a long start to a long end.
/// </summary>
internal delegate bool ValueMatcher(long start, long end, string value);
