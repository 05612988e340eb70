using DraneZo;

using DraneZo.LogicalStructure;

using DraneZo.Operators;

using DraneZo.Facades;

/// <summary>
/// Values 0 to 4 match System.Drawing.Drawing2D.WrapMode, so a cast between the two keeps the
/// meaning.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ElementType(ElementKind.Dom)]
internal enum TileMode
{
    Tile = 0,
    TileFlipX = 1,
    TileFlipY = 2,
    TileFlipXY = 3,
    Clamp = 4
}
