/*
 * Lays strokes out one after another inside a box and tracks the space they use in area.
 * ApplyTransform measures each stroke and calls stroke.Width with maxY plus area plus the measured
 * minimum. It then sets the stroke's X to maxX, decides whether it is dashed, and grows area by
 * the measured maximum. SetMinX and SetMinY add extra spacing to area between strokes, and the
 * bounds accessors map the box to and from a RectangleF.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FlowBox : IRectangleBounds
{
    private double area;
    private double width;
    private double height;
    private double maxX;
    private double maxY;
    private List<IStrokeStyle> strokes = new List<IStrokeStyle>();

    public FlowBox()
    {
    }

    public void ApplyTransform(IStrokeStyle stroke, IMeasurer measurer)
    {
        IStatistics statistics = measurer.Transform(stroke.Dash());
        stroke.Width(maxY + area + statistics.GetMinimum());
        stroke.SetX(GetMaxX());
        // The first stroke is never dashed. Later strokes are dashed when their extent plus the
        // area used so far exceeds width; for example area 80, extent 30 and width 100 give 110 >
        // 100.
        if (strokes.Count == 0)
            stroke.IsDashed(false);
        else
            stroke.IsDashed(statistics.GetExtent() + area > width);
        area += statistics.GetMaximum();
        strokes.Add(stroke);
    }

    public void SetMinX(double value)
    {
        // SetMinX adds nothing until a stroke has been applied, whereas SetMinY always adds.
        if (strokes.Count == 0)
            return;
        area += value;
    }

    public void SetMinY(double value)
    {
        area += value;
    }

    public void CopyFrom(IStrokeStyle stroke)
    {
        strokes.Remove(stroke);
    }

    public RectangleF GetBounds()
    {
        // Width is filled from GetHeight and Height from GetWidth, the same pairing SetBounds
        // uses, so SetBounds followed by GetBounds returns the original rectangle.
        return new RectangleF((float) GetMaxX(), (float) GetMaxY(), (float) GetHeight(), (float) GetWidth());
    }

    public void SetBounds(RectangleF bounds)
    {
        SetMaxX(bounds.X);
        SetMaxY(bounds.Y);
        SetHeight(bounds.Width);
        SetWidth(bounds.Height);
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public double GetHeight()
    {
        return height;
    }

    public void SetHeight(double value)
    {
        height = value;
    }

    public double GetMaxX()
    {
        return maxX;
    }

    public void SetMaxX(double value)
    {
        maxX = value;
    }

    public double GetMaxY()
    {
        return maxY;
    }

    public void SetMaxY(double value)
    {
        maxY = value;
    }

    public double GetArea()
    {
        return area;
    }
}
