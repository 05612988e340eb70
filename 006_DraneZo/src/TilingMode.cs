/*
 * Five COM-visible tiling modes valued 0 to 4 in declaration order; Tile is the default value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess((AccessFlags)3)]
internal enum TilingMode : int
{
    Tile,
    TileFlipX,
    TileFlipY,
    TileFlipXY,
    Clamp
}
