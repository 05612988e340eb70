/*
 * Abstract drawing backend. Subclasses must implement path building, stroking, clipping, text and
 * disposal. The virtual hooks default to doing nothing, so a subclass overrides only the ones it
 * supports. The base class also keeps two integers: a fill mode that is stored and returned as
 * given, and an index set through SetLineCap and read by subclasses through GetIndex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal abstract class PathRenderer2 : IGraphicsOps, IDisposable
{
    /// <summary>
    /// Written only by SetLineCap and read back only through GetIndex; SetIndex does not touch it.
    /// </summary>
    private int index;
    private int fillMode;

    // path
    public abstract void MoveTo(float x, float y);
    public abstract void MoveToWithStyle(float x, float y, ObjectMap style);

    public abstract void EndFigure();

    public abstract void AppendRect(float x, float y, float width, float height);
    public abstract void AppendRectWithStyle(ObjectMap style);

    public abstract void ClosePath();

    public abstract void StrokeWithStyle(ObjectMap style);

    public abstract void Clip();

    public abstract void SetWidthWithStyle(float width, ObjectMap style);

    public abstract void Reset();

    public abstract void SetFont(ElementKey key);

    public abstract void Commit();

    public abstract void DrawShape(MultiLineLabel shape);

    public abstract void Restore();

    public abstract void ApplyWidth(float width, ObjectMap style, bool flag);

    public abstract void End();

    // text
    public abstract void DrawString(string text, ObjectMap style);

    public abstract void DrawMap(StyledElement3 element, Dictionary<GraphicsPath2, int> paths);

    public abstract void Dispose();

    protected int GetIndex()
    {
        return index;
    }

    public int GetFillMode()
    {
        return fillMode;
    }

    /// <summary>
    /// Stored without validation.
    /// </summary>
    public void SetFillMode(int value)
    {
        fillMode = value;
    }

    /// <summary>
    /// Stores the value and then calls OnIndexChanged, so a subclass sees the new value through
    /// GetIndex when it reacts.
    /// </summary>
    public void SetLineCap(int value)
    {
        index = value;
        OnIndexChanged();
    }

    /// <summary>
    /// Called after every SetLineCap; does nothing by default.
    /// </summary>
    public virtual void OnIndexChanged()
    {
    }

    public virtual void BeginFigure()
    {
    }

    public virtual void ClipToRect(RectangleF rectangle)
    {
    }

    public virtual void Stroke()
    {
    }

    public virtual void BeginList(ListKind kind, string label)
    {
    }

    public virtual void Fill()
    {
    }

    public virtual void SetIndex(int value, ObjectMap style)
    {
    }

    /// <summary>
    /// The default ignores the image data and all the flags.
    /// </summary>
    public virtual void DrawBitmap(PointF point, SizeF imageSize, byte[] imageStream,
        bool negative, bool replacePrevious, bool localInterpolateSmoothingEnabled, ObjectMap style)
    {
    }

    public virtual void ApplyStyle(ObjectMap style)
    {
    }

    public virtual void Flip()
    {
    }

    public virtual void SetRegions(IDictionary<int, List<RectangleF>> regions)
    {
    }

    public virtual void SetKeyRegions(IDictionary<int, IDictionary<ElementKey, RectangleF>> regions)
    {
    }
}
