/*
 * Pairs a StyledElement3 target with a RectangleF bounds. The constructor sets both, and a getter
 * and setter method of the same name can replace either one.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ClipRegion {
    private RectangleF bounds;
    private StyledElement3 target;
    internal ClipRegion(StyledElement3 _path, System.Drawing.RectangleF rect)
    {
        target = _path;
        bounds = rect;
    }
    public StyledElement3 Target() => target;
    public void Target(StyledElement3 value)
    {
        target = value;
    }
    public System.Drawing.RectangleF Bounds() => bounds;
    public void Bounds(System.Drawing.RectangleF value)
    {
        bounds = value;
    }
}
