/*
 * COM-visible wrap modes: plain tiling, tiling flipped on X, Y or both, or clamping.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal enum PathOptions
{
    Tile,
    TileFlipX,
    TileFlipY,
    TileFlipXY,
    Clamp
}
