/// <summary>
/// Tiling choices numbered sequentially from None at 0 through FlipXY at 4.
/// </summary>
internal enum TileFlags
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}
