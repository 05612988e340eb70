/// <summary>
/// Specifies how the bitmap or metafile texture is wrapped when the texture is smaller than the area being filled.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Hidden)]
internal enum WrapMode
{
    /// <summary>
    /// Tile the texture.
    /// </summary>
    Tile = 0,
    /// <summary>
    /// Flip the texture horizontally and tile, creating a seamless reversal of the texture image across the texture image's vertical axis.
    /// </summary>
    TileFlipX = 1,
    /// <summary>
    /// Flip the texture vertically and tile, creating a seamless reversal of the texture image across the texture image's horizontal axis.
    /// </summary>
    TileFlipY = 2,
    /// <summary>
    /// Flip the texture horizontally and vertically, creating a seamless reversal of the texture image across both the horizontal and vertical axes.
    /// </summary>
    TileFlipXY = 3,
    /// <summary>
    /// The texture is not tiled.
    /// </summary>
    Clamp = 4
}
