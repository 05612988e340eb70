/// <summary>
/// Maps between WrapModeKind and System.Drawing's WrapMode in both directions. The three flip modes
/// and Clamp match one to one. Any other value, including Tile, falls through to Tile, so the five
/// named values survive a round trip and anything unlisted becomes Tile.
/// </summary>
static class WrapModeExtensions
{
    internal static System.Drawing.Drawing2D.WrapMode ToWrapMode(this WrapModeKind mode)
    {
        switch (mode)
        {
            case WrapModeKind.FlipX: return System.Drawing.Drawing2D.WrapMode.TileFlipX;
            case WrapModeKind.FlipY: return System.Drawing.Drawing2D.WrapMode.TileFlipY;
            case WrapModeKind.FlipXY: return System.Drawing.Drawing2D.WrapMode.TileFlipXY;
            case WrapModeKind.Clamp: return System.Drawing.Drawing2D.WrapMode.Clamp;
        }
        return System.Drawing.Drawing2D.WrapMode.Tile;
    }

    internal static WrapModeKind ToInternalWrapMode(this System.Drawing.Drawing2D.WrapMode mode)
    {
        switch (mode)
        {
            case System.Drawing.Drawing2D.WrapMode.TileFlipX: return WrapModeKind.FlipX;
            case System.Drawing.Drawing2D.WrapMode.TileFlipY: return WrapModeKind.FlipY;
            case System.Drawing.Drawing2D.WrapMode.TileFlipXY: return WrapModeKind.FlipXY;
            case System.Drawing.Drawing2D.WrapMode.Clamp: return WrapModeKind.Clamp;
        }
        return WrapModeKind.Tile;
    }
}
