/// <summary>
/// COM-visible tiling modes; Tile is 0 and therefore the default, the flip variants are 1 to 3, and
/// Clamp is 4.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal enum ImageTileMode : int
{
    Tile = 0,
    TileFlipX = 1,
    TileFlipY = 2,
    TileFlipXY = 3,
    Clamp = 4,
}
