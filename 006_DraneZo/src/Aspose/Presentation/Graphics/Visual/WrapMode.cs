/*
 * Five fill tiling modes numbered 0 to 4; an unset value reads as Tile.
 */
namespace Aspose.Presentation.Graphics.Visual
{
	internal enum WrapMode : int
	{
		Tile = 0,
		TileFlipX = 1,
		TileFlipY = 2,
		TileFlipXY = 3,
		Clamp = 4,
	}
}
