/*
 * Wraps a print session, forwarding path moves, curves, document start and print settings to it
 * while recording every path point into the content of the current element state. Element states
 * live on a stack: BeginPage pushes a deep copy of the top and EndPage pops it, never removing the
 * base state created in the constructor. Most other drawing members do nothing here, and only
 * SetStroke changes the stored fill rule.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class GraphicsStateWrapper : IPrintSession, System.IDisposable
{
    private IPrintSession inner;

    private System.Collections.Generic.Stack<ElementState> states;

    private FillRule3 fillRule;

    public GraphicsStateWrapper(IPrintSession session)
    {
        inner = session;
        states = new System.Collections.Generic.Stack<ElementState>();
        states.Push(new ElementState());
        // Gives the base state a fresh TransformMatrix as its content before any point is
        // recorded; the path methods read it back through Content() to add points.
        GetGraphics().Content(new TransformMatrix());
        SetState(FillRule3.NonZero);
    }

    internal FillRule3 GetState()
    {
        return fillRule;
    }

    internal void SetState(FillRule3 value)
    {
        fillRule = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ElementState GetGraphics()
    {
        return states.Peek();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PlotSurface GetPrintSettings()
    {
        return inner.GetPrintSettings();
    }

    public void MoveTo(System.Drawing.PointF point)
    {
        // The point is forwarded from the array after AddPoints, so any change AddPoints makes to
        // the array entries reaches the inner session too.
        System.Drawing.PointF[] points = new System.Drawing.PointF[] { point };
        GetGraphics().Content().AddPoints(points);
        inner.MoveTo(points[0]);
    }

    public void LineTo(System.Drawing.PointF point)
    {
        System.Drawing.PointF[] points = new System.Drawing.PointF[] { point };
        GetGraphics().Content().AddPoints(points);
        inner.LineTo(points[0]);
    }

    public void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end)
    {
        System.Drawing.PointF[] points = new System.Drawing.PointF[] { control1, control2, end };
        GetGraphics().Content().AddPoints(points);
        inner.CurveTo(points[0], points[1], points[2]);
    }

    public void BeginDocument()
    {
        inner.BeginDocument();
    }

    public void BeginPage()
    {
        states.Push(states.Peek().DeepCopy());
    }

    public void EndPage()
    {
        // Keeping at least one state means GetGraphics always has something to peek, and an
        // unmatched EndPage is simply ignored.
        if (states.Count > 1)
        {
            states.Pop();
        }
    }

    public void AddRectangle(System.Drawing.RectangleF rectangle)
    {
    }

    public void DrawText(string text, System.Drawing.PointF origin)
    {
    }

    public void DrawTextOutline(string text, System.Drawing.PointF origin)
    {
    }

    public void SetPageSettings(DomDocument document)
    {
    }

    public void Reset()
    {
    }

    public void SetPageSize(System.Drawing.SizeF size)
    {
    }

    public void Flush()
    {
    }

    /// <summary>
    /// Treats every element as contained, whatever its bounds.
    /// </summary>
    public bool Contains(Element6 element, System.Drawing.RectangleF bounds)
    {
        return true;
    }

    public void DrawElement(Element6 element)
    {
    }

    public void DrawBitmap(byte[] data, ImageFormat3 format, System.Drawing.RectangleF bounds)
    {
    }

    public void Dispose7()
    {
    }

    public void ClosePath()
    {
    }

    public void SetFill(FillRule3 rule)
    {
    }

    public void SetStroke(FillRule3 rule)
    {
        SetState(rule);
    }

    public void SetClip2(FillRule3 rule)
    {
    }

    public void Dispose()
    {
        if (inner != null)
        {
            inner = null;
        }
        if (states != null)
        {
            states.Clear();
            states = null;
        }
    }

}
