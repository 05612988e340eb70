/// <summary>
/// Tiling modes numbered 0 to 4: none, plain tiling, and tiling flipped on X, on Y or on both.
/// </summary>
internal enum TileMode
{
	None,
	Tile,
	FlipX,
	FlipY,
	FlipXY
}
