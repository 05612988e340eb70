/*
 * Describes a circular mask at a location with a radius and a filled flag. Its bounds are a square
 * whose side equals the radius, anchored at the point exd() returns.
 */
using System.Drawing;

internal sealed class CircleShape : fn
{
    private bool filled;
    private float radius;

    public CircleShape(PointF location, string pathToMask, float radius)
        : base(location, pathToMask)
    {
        this.radius = radius;
    }

    public override void Accept(NodeVisitor zoomNodeProcessor)
    {
        // The visitor picks its circle-specific overload through this call.
        zoomNodeProcessor.Visit(this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Drawing.RectangleF __nb454e912312bcefe8bb74fe5()
    {
        // Both sides use the radius, not the diameter. Radius 3 at point (10,10) gives a 3 by 3
        // box at (10,10).
        return new RectangleF(exd(), new SizeF(Radius(), Radius()));
    }

    public bool IsFilled()
    {
        return this.filled;
    }

    public void IsFilled(bool value)
    {
        this.filled = value;
    }

    /// <summary>
    /// 蒙版半径。
    /// </summary>
    public float Radius()
    {
        return this.radius;
    }

    /// <summary>
    /// 蒙版半径。
    /// </summary>
    public void Radius(float value)
    {
        this.radius = value;
    }
}
