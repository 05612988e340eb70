/// <summary>
/// Keeps per-shape drawing state (style, brush, stroke width, visibility, opacity, scale and
/// transform) beside the ShapeCollection supplied at construction; the numeric and flag fields read
/// 0 or false until set. GetLastSource takes the collection's element at akyw() - 1 and casts it to
/// ShapeList. GetLastStyle then takes that list's element at its own akyw() - 1, so a count of 3
/// uses index 2 and a count of 0 uses -1. Release disposes the collection and clears the
/// references, after which both of those methods fail on the null source.
/// </summary>
internal sealed class ShapeState
{
    private ShapeCollection source;

    private StyleInfo currentStyle;

    private BrushInfo currentBrush;

    private float strokeWidth;

    private bool isVisible;

    private float opacity;

    private float scale;

    private TransformInfo transform;

    internal ShapeState(ShapeCollection source)
    {
        this.source = source;
    }

    internal ShapeCollection GetSource()
    {
        return source;
    }

    internal StyleInfo GetCurrentStyle()
    {
        return currentStyle;
    }

    internal void SetCurrentStyle(StyleInfo value)
    {
        currentStyle = value;
    }

    internal BrushInfo GetCurrentBrush()
    {
        return currentBrush;
    }

    internal void SetCurrentBrush(BrushInfo value)
    {
        currentBrush = value;
    }

    internal float GetStrokeWidth()
    {
        return strokeWidth;
    }

    internal void SetStrokeWidth(float value)
    {
        strokeWidth = value;
    }

    internal bool GetIsVisible()
    {
        return isVisible;
    }

    internal void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    internal float GetOpacity()
    {
        return opacity;
    }

    internal void SetOpacity(float value)
    {
        opacity = value;
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    internal TransformInfo GetTransform()
    {
        return transform;
    }

    internal void SetTransform(TransformInfo value)
    {
        transform = value;
    }

    internal StyleInfo GetLastStyle()
    {
        ShapeList list = GetLastSource();
        return list[list.akyw() - 1];
    }

    internal ShapeList GetLastSource()
    {
        object result = source[source.akyw() - 1];
        return (ShapeList)result;
    }

    internal void Release()
    {
        source.Dispose();
        source = null;
        currentStyle = null;
        currentBrush = null;
    }
}
