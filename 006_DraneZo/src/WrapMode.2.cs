/*
 * Wrap modes visible to COM and script: plain tiling and tiling flipped on X, Y or both, numbered
 * 0 to 3, then Clamp at 4.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptAccess(ScriptAccessKinds.All)]
internal enum WrapMode
{
	Tile = 0,
	TileFlipX = 1,
	TileFlipY = 2,
	TileFlipXY = 3,
	Clamp = 4
}
