/// <summary>
/// Tiling modes with consecutive values rather than bit flags, so FlipXY is its own value and is
/// not FlipX combined with FlipY.
/// </summary>
internal enum TileFlip
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}
