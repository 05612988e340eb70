/*
 * Holds a named shape's position, scale, closed flag, thickness, depth and segment list. Name,
 * closed flag, thickness and the list are fixed at construction. Position, scale and depth can
 * change through setters, and depth stays 0 until SetDepth is called. The constructor arguments
 * feed these fields in order, whatever the parameter names say.
 */
using System.Collections.Generic;
internal sealed class PathShape
{
    // Fields
    private readonly string name;
    private int x;
    private int y;
    private double scaleX;
    private double scaleY;
    private readonly bool isClosed;
    private readonly double thickness;
    /// <summary>
    /// The list given to the constructor is stored as is, and Segments returns that same reference,
    /// so a change made through any holder is seen by all of them.
    /// </summary>
    private readonly List<krh> segments;
    private double depth;

    // Methods
    internal PathShape(string placeholderInitialValue, int startColumnDefinitionIndex, int endColumnDefinitionIndex, double percent, double length, bool isPercent, double fr, List<krh> columnDefinitions)
    {
        name = placeholderInitialValue;
        SetX(startColumnDefinitionIndex);
        SetY(endColumnDefinitionIndex);
        SetScaleX(percent);
        SetScaleY(length);
        isClosed = isPercent;
        thickness = fr;
        segments = columnDefinitions;
    }

    internal string Name()
    {
        return name;
    }

    internal int X()
    {
        return x;
    }

    internal void SetX(int value)
    {
        x = value;
    }

    internal int Y()
    {
        return y;
    }

    internal void SetY(int value)
    {
        y = value;
    }

    internal double ScaleX()
    {
        return scaleX;
    }

    internal void SetScaleX(double value)
    {
        scaleX = value;
    }

    internal double ScaleY()
    {
        return scaleY;
    }

    internal void SetScaleY(double value)
    {
        scaleY = value;
    }

    internal bool IsClosed()
    {
        return isClosed;
    }

    internal double Thickness()
    {
        return thickness;
    }

    internal List<krh> Segments()
    {
        return segments;
    }

    internal double Depth()
    {
        return depth;
    }

    internal void SetDepth(double value)
    {
        depth = value;
    }

    /// <summary>
    /// Moves both coordinates back by the same amount. For example, X 10 and Y 4 shifted by 3
    /// become 7 and 1.
    /// </summary>
    internal void Shift(int offset)
    {
        SetX(X() - offset);
        SetY(Y() - offset);
    }
}
