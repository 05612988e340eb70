/*
 * Turns a straight line between two points into drawable nodes: the path runs from start to end,
 * its paint comes from the stored color, and its width comes from scale.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class SegmentBuilder3
{
    public ColorValue9 source;
    public float scale;
    public SegmentBuilder3(ColorValue9 color, float width)
    {
        source = color;
        scale = width;
    }
    /// <summary>
    /// Always returns a one-element array holding a group node that wraps the single path.
    /// </summary>
    public Node5[] BuildSegments(PointF start, PointF end)
    {
        List<Node5> segments = new List<Node5>();
        GraphicsPath2 path = GraphicsPath2.FromLine(start, end);
        path.SetFillPaint(new StrokeStyle5(source));
        path.__n667b7d698a93aeaba841b06a().Width(scale);
        ElementNode6 group = new ElementNode6(System.Array.Empty<Node5>());
        group.AddChild(path);
        segments.Add(group);
        Node5[] result = segments.ToArray();
        return result;
    }
}
