/*
 * Keeps a rectangle as an origin plus a width and height that may be negative, and derives
 * normalized edges from them. Left and Top take the smaller of origin and origin plus extent, and
 * Right and Bottom take the larger, so X 10 with Width -4 gives Left 6 and Right 10.
 */
using System;

internal class BoundsRectangle : ObservableModel, IRectangleReadOnly
{
    protected double LeftEdge;
    protected double TopEdge;
    protected double WidthValue;
    protected double HeightValue;

    public BoundsRectangle(double x, double y, double width, double height)
    {
        LeftEdge = x;
        TopEdge = y;
        WidthValue = width;
        HeightValue = height;
    }

    public double X
    {
        get { return LeftEdge; }
    }

    public double Y
    {
        get { return TopEdge; }
    }

    public double Width
    {
        get { return WidthValue; }
    }

    public double Height
    {
        get { return HeightValue; }
    }

    public double Left
    {
        get { return Math.Min(LeftEdge + WidthValue, LeftEdge); }
    }

    public double Top
    {
        get { return Math.Min(TopEdge + HeightValue, TopEdge); }
    }

    public double Right
    {
        get { return Math.Max(LeftEdge + WidthValue, LeftEdge); }
    }

    public double Bottom
    {
        get { return Math.Max(TopEdge + HeightValue, TopEdge); }
    }

    /// <summary>
    /// Reports the read-only interface as the model type rather than this concrete class.
    /// </summary>
    public override Type GetModelType()
    {
        return typeof(IRectangleReadOnly);
    }
}
