/*
 * Holds one RectangleF and hands it out two ways: as a bounding box, through separate getters for
 * X, Y, width and height, and as a producer that returns the whole rectangle. Both constructors
 * only store what they are given, with no normalizing, so a negative width or height is kept as
 * passed. Nothing changes the rectangle after construction.
 */
using System.Drawing;

#pragma warning disable 1591

internal sealed class BoundedRectangle : IBoundingBox, IProducer<RectangleF>
{
    RectangleF bounds;

    public BoundedRectangle(float x, float y, float width, float height)
    {
        bounds = new RectangleF(x, y, width, height);
    }

    public BoundedRectangle(RectangleF bounds)
    {
        this.bounds = bounds;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public RectangleF Produce()
    {
        return bounds;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetX()
    {
        return bounds.X;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetY()
    {
        return bounds.Y;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float __n82ebfe51149e986c07e88cc6()
    {
        // Returns Width; the getter below returns Height.
        return bounds.Width;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float __n075407b7edde781406566adf()
    {
        return bounds.Height;
    }
}
#pragma warning restore 1591
