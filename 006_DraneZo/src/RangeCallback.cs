/// <summary>
/// Callback given a 64-bit start and end and a string, returning a bool.
/// </summary>
internal delegate bool RangeCallback(long start, long end, string value);
