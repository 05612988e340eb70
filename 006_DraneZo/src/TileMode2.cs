/*
 * COM-visible tiling modes: plain tile, flipped on X, on Y or on both, and Clamp. Tile is zero.
 */
using System.Runtime.InteropServices;

[ComType(ExposureLevel.Full)]
[ComVisible(true)]
internal enum TileMode2
{
	Tile,
	TileFlipX,
	TileFlipY,
	TileFlipXY,
	Clamp
}
