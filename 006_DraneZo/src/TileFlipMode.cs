/// <summary>
/// Selects no tiling, plain tiling, or tiling flipped on X, Y or both.
/// </summary>
internal enum TileFlipMode
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}
