/*
 * Five tiling choices that tile, flip on one or both axes, or clamp; Tile is the zero default.
 */
using System.Runtime.InteropServices;


#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[ElementKind(ApiLevel.Code)]
internal enum WrapMode
{
  Tile,
  TileFlipX,
  TileFlipY,
  TileFlipXY,
  Clamp,
}
