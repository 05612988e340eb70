/// <summary>
/// Value type that pairs a short offset, a signed-byte delta and an enabled flag, all zero or false
/// by default.
/// </summary>
internal struct PixelInfo
{
	public short Offset;

	public sbyte Delta;

	public bool IsEnabled;
}
