/*
 * Byte-sized list of overflow behaviors, with Visible as the zero default.
 */
#pragma warning disable CS1591
internal enum OverflowMode : byte
{
	Visible,
	Hidden,
	Scroll,
	Auto,
	PagedX,
	PagedY
}
#pragma warning restore CS1591
