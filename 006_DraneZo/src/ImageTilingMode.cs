/*
 * COM-visible image tiling modes: plain tile, tile flipped on X, Y or both, or clamp.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[jcd((oad)3)]
internal enum ImageTilingMode
{
	Tile,
	TileFlipX,
	TileFlipY,
	TileFlipXY,
	Clamp
}
