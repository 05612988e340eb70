/// <summary>
/// Five tiling modes numbered zero to four: none, plain tiling and three flip variants.
/// </summary>
internal enum TileMode
{
	None,
	Tile,
	FlipX,
	FlipY,
	FlipXY
}
