/*
 * Pattern tiling modes: plain tiling, flipped on either or both axes, or clamped.
 */
using System.Runtime.InteropServices;
[ComVisibleAttribute(true)]
[PriorityAttribute(PriorityLevel.High)]
internal enum PatternTileMode : int
{
Tile = 0,
TileFlipX = 1,
TileFlipY = 2,
TileFlipXY = 3,
Clamp = 4,
}
