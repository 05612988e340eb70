/// <summary>
/// Mutable pair of 64-bit integers named Low and High.
/// </summary>
internal struct LongPair {
	public long Low;
	public long High;
}
