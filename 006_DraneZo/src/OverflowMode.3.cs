/// <summary>
/// Byte-sized overflow modes from Visible at 0 to PagedY at 5.
/// </summary>
internal enum OverflowMode : byte

{
	Visible = 0,

	Hidden = 1,

	Scroll = 2,

	Auto = 3,

	PagedX = 4,

	PagedY = 5,

}
