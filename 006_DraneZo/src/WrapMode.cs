/*
 * COM-visible wrap modes with the same names and values as System.Drawing.Drawing2D.WrapMode.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal enum WrapMode
{
    Tile = 0,
    TileFlipX = 1,
    TileFlipY = 2,
    TileFlipXY = 3,
    Clamp = 4,
}
