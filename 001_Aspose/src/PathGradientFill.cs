/*
 * Wraps a GDI+ PathGradientBrush built from a GraphicsPath and exposes its center, surround and
 * interpolation colors and its bounds through getters and setters. It also keeps an owner object
 * of type at. CreateBrush hands out the wrapped brush itself, and ToShape converts the path
 * through PathConverter. A clone gets its own copies of brush and path, and the ownsPath flag
 * decides whether Dispose releases the path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

/// <summary>
/// color brush painting based on path.
/// </summary>
internal sealed class PathGradientFill : Brush, IBrushFactory
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PathGradientBrush brush;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private at owner;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private GraphicsPath path;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool ownsPath;


    /// <summary>
    /// Leaves every field unset; only Clone calls it, and Clone fills the fields afterwards.
    /// </summary>
    private PathGradientFill()
	{
	}

    /// <summary>
    /// The path is used as given and not owned. ownsPath stays false, so Dispose leaves the path
    /// for the caller to release.
    /// </summary>
    public PathGradientFill(GraphicsPath path, at owner)
    {
        this.path = path;
        this.brush = new PathGradientBrush(path);
        this.owner = owner;
    }

    public Color GetCenterColor()
    {
        return this.brush.CenterColor;
    }

    public void SetCenterColor(Color value)
    {
        this.brush.CenterColor = value;
    }

    public ColorBlend GetInterpolationColors()
    {
        return this.brush.InterpolationColors;
    }

    public void SetInterpolationColors(ColorBlend value)
    {
        this.brush.InterpolationColors = value;
    }

    public RectangleF GetBounds()
    {
        return this.brush.Rectangle;
    }

    public Color[] GetSurroundColors()
    {
        return this.brush.SurroundColors;
    }

    public void SetSurroundColors(Color[] colors)
    {
        this.brush.SurroundColors = colors;
    }

    public at GetOwner()
    {
        return owner;
    }
    /// <summary>
    /// Brush and path are both cloned, so disposing either object leaves the other usable; owner is
    /// shared by reference.
    /// </summary>
    public override object Clone()
    {
        PathGradientFill fp = new PathGradientFill();
        fp.brush = (PathGradientBrush)this.brush.Clone();
        fp.path = (GraphicsPath)this.path.Clone();
        fp.ownsPath = true;
        fp.owner = owner;
        return fp;
    }

    /// <summary>
    /// The brush is disposed; the path is disposed only when it was created by Clone for this
    /// copy.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        this.brush.Dispose();
        if (this.ownsPath)
        {
            this.path.Dispose();
        }
    }

    /// <summary>
    /// Returns the wrapped brush itself, not a copy, so it becomes unusable once this object is
    /// disposed.
    /// </summary>
    public Brush CreateBrush()
    {
        return this.brush;
    }

    public FilledShape ToShape()
    {
        return PathConverter.ConvertPath(path);
    }
}
