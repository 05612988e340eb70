/// <summary>
/// Placement state for one page item and one watermark, both readonly. Size, position and the size
/// bounds are nullable, so an unset value stays distinct from zero.
/// </summary>
internal abstract class WatermarkPlacementBase : PlacementBase
{
    private readonly PageItemBase page;
    private readonly GalnoRas.Watermark.Watermark watermark;
    private Size2D? size;
    private Point2D? position;
    private Size2D? minimumSize;
    private Size2D? maximumSize;
    private double rotationAngle;
    private enum Side : int
    {
        Top,
        Right,
        Bottom,
        Left
    }
}
