/// <summary>
/// Five tiling choices from None through FlipXY, valued 0 to 4.
/// </summary>
internal enum TileMode
{
	None,

	Tile,

	FlipX,

	FlipY,

	FlipXY
}
