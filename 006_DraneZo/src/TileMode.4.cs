/*
 * Tiling modes: Tile is 0, flip on X is 1, flip on Y is 2, flip on both is 3 and Clamp is 4.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal enum TileMode
{
	Tile,
	TileFlipX,
	TileFlipY,
	TileFlipXY,
	Clamp
}
