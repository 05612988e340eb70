using System.Runtime.InteropServices;
using DraneZo.Drawing;

/// <summary>
/// Specifies the wrap mode. This affects how gradients are tiled.
/// </summary>
[ComVisible(true)]
[ComponentVersion(AttributeTarget.Version3)]
internal enum TileMode
{
    /// <summary>
    /// Tiles the gradient texture
    /// </summary>
    Tile,

    /// <summary>
    /// Tiles the gradient texture, flipping it horizontally
    /// </summary>
    TileFlipX,

    /// <summary>
    /// Tiles the gradient texture, flipping it vertically
    /// </summary>
    TileFlipY,

    /// <summary>
    /// Tiles the gradient texture, flipping it both horizontally and vertically
    /// </summary>
    TileFlipXY,

    /// <summary>
    /// Clamps the gradient to prevent tiling
    /// </summary>
    Clamp,
}
