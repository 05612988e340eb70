/// <summary>
/// Byte-backed overflow modes; Visible is zero and thus the default, followed by four others.
/// </summary>
internal enum OverflowMode : byte
{
	Visible,
	Hidden,
	Scroll,
	Auto,
	PagedX,
	PagedY
}
