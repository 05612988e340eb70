/*
 * Tile at 0, flipped variants in X, Y or both, then Clamp at 4.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scope(ElementKind.Level3)]
internal enum TileMode
{
  Tile = 0,
  TileFlipX = 1,
  TileFlipY = 2,
  TileFlipXY = 3,
  Clamp = 4,
}
