/*
 * Wraps a LayoutNode4 with a view-box height kept beside it. Every accessor except ViewBoxHeight
 * forwards to a layout member whose name differs, such as Height returning GetOrigin and Opacity
 * returning GetRightEdge.
 */
using RectangleF = System.Drawing.RectangleF;

internal sealed class PlacementInfo
{
    private LayoutNode4 layout;
    private float viewBoxHeight;

    public PlacementInfo(LayoutNode4 unit, float viewBoxHeight)
    {
        this.layout = unit;
        this.viewBoxHeight = viewBoxHeight;
    }

    /// <summary>
    /// Builds the layout from the width, client rectangle and alignment only; the height stays in
    /// this object and is not passed to the layout.
    /// </summary>
    public PlacementInfo(float viewBoxWidth, float viewBoxHeight, RectangleF clientRect, byte svgAlignment)
    {
        this.layout = new LayoutNode4(viewBoxWidth, clientRect, svgAlignment);
        this.viewBoxHeight = viewBoxHeight;
    }

    public float Width()
    {
        var num = this.layout.GetPrimary();
        return num;
    }

    public float ViewBoxHeight()
    {
        var viewBoxHeight = this.viewBoxHeight;
        return viewBoxHeight;
    }

    public RectangleF Bounds()
    {
        var rectangle = this.layout.GetBoundsAt();
        return rectangle;
    }

    public float Height()
    {
        var param = this.layout.GetOrigin();
        return param;
    }

    /// <summary>
    /// IsFilled and IsStroked map to the layout's second and first modes respectively, not in name
    /// order.
    /// </summary>
    public bool IsFilled()
    {
        var num = this.layout.IsModeSecond();
        return num;
    }

    public bool IsStroked()
    {
        var num = this.layout.IsModeFirst();
        return num;
    }

    public bool IsHidden()
    {
        var num = this.layout.IsModeFifth();
        return num;
    }

    public float Opacity()
    {
        var param = this.layout.GetRightEdge();
        return param;
    }

    public int Order()
    {
        var num = this.layout.GetFlags();
        return num;
    }

    public bool IsLocked()
    {
        var num = this.layout.IsModeThird();
        return num;
    }

    public bool IsSelected()
    {
        var num = this.layout.IsModeFourth();
        return num;
    }
}
