/// <summary>
/// Tiling choices: none, a plain tile, or tiles flipped in X, Y or both.
/// </summary>
internal enum TilingMode
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}
