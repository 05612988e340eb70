/*
 * Holds an ordered list of element builders and a shared formula evaluator, and turns them into
 * paths for a given paint state. Evaluate and Query both first initialise the evaluator with the
 * state's width and height so builders see current dimensions. Evaluate lets every builder emit
 * into one path, while Query gathers each non-null built path as a child. Afterwards Query may
 * move corners of a three-segment shape when the state is rotated and the name is ".mp4".
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class GeometryCollection
{
    private string name;
    private readonly List<ElementBuilder2> builders = new List<ElementBuilder2>();
    private FormulaEvaluator2 evaluator = new FormulaEvaluator2();

    public GeometryCollection()
    {
    }

    internal GraphicsPath2 Evaluate(IPaintState line)
    {
        // Must happen before the builders run, since they read the evaluator's dimensions.
        GetSettings().Initialize(line.GetWidth(), line.GetHeight());
        GraphicsPath2 lSpan = new GraphicsPath2();

        foreach (ElementBuilder2 lSplitter in GetItems())
        {
            lSplitter.EmitTo(lSpan, line);
        }

        // A path with no children is reported as null rather than as an empty path.
        return lSpan.GetChildCount() == 0 ? null : lSpan;
    }

    internal void Add(ElementBuilder2 span)
    {
        // Null builders are dropped silently, so the list never holds null.
        if (span == null)
            return;

        builders.Add(span);
    }

    internal StyledElement3 Query(IPaintState line)
    {
        GraphicsPath2 last = null;
        GetSettings().Initialize(line.GetWidth(), line.GetHeight());
        StyledElement3 result = new StyledElement3();

        foreach (ElementBuilder2 lSplitter in GetItems())
        {
            var lSpan = lSplitter.Build(line);
            last = lSpan;
            if (last != null)
            {
                result.AddChild(last);
            }
        }

        AdjustRotatedCorners(result, line);

        return result;
    }

    private void AdjustRotatedCorners(StyledElement3 spans, IPaintState line)
    {
        // Only one exact shape is adjusted: one child path holding one closed path of three
        // segments; anything else is returned unchanged.
        if (!line.IsRotated() || GetName() != ".mp4" || spans.GetChildCount() != 1)
        {
            return;
        }

        GraphicsPath2 slSpan = (GraphicsPath2)spans[0];
        if (slSpan.GetChildCount() != 1)
        {
            return;
        }

        ClosedPath splSpan = (ClosedPath)slSpan[0];
        if (splSpan.GetChildCount() != 3)
        {
            return;
        }

        // Offsets are half the path's bounds height; for height 40 the first segment's start moves
        // by (-20, -20) and its end by (20, -20).
        float spinHeight = slSpan.GetBounds().GetHeight() / 2f;
        // left up corner
        ShiftCorner(splSpan, 0, -spinHeight, -spinHeight, spinHeight, -spinHeight);
        // right up corner
        ShiftCorner(splSpan, 1, spinHeight, -spinHeight, spinHeight, spinHeight);
        // right down corner
        ShiftCorner(splSpan, 2, spinHeight, spinHeight, -spinHeight, spinHeight);
    }

    private static void ShiftCorner(ClosedPath splSpan, int index, float x1, float y1, float x2, float y2)
    {
        // Segments that are not point paths keep their position.
        if (!(splSpan[index] is PointPath pdfLightArrowAnnotation))
        {
            return;
        }

        OffsetPoint(pdfLightArrowAnnotation.GetPoints(), 0, x1, y1);
        OffsetPoint(pdfLightArrowAnnotation.GetPoints(), 1, x2, y2);
    }

    /// <summary>
    /// PointF is a struct, so the list slot is replaced with a new value rather than changed in
    /// place.
    /// </summary>
    private static void OffsetPoint(List<PointF> points, int index, float x, float y)
    {
        PointF point = points[index];
        points[index] = new PointF(point.X + x, point.Y + y);
    }

    public FormulaEvaluator2 GetSettings()
    {
        return evaluator;
    }

    public string GetName()
    {
        // A name that was never set reads as an empty string.
        if (name == null)
            return string.Empty;
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    internal List<ElementBuilder2> GetItems()
    {
        return builders;
    }
}
