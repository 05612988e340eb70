/// <summary>
/// Delegate taking two long values and a string and returning a bool.
/// </summary>
internal delegate	bool RangeComparer(long p0, long p1, string p2);
