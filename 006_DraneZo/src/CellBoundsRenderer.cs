using System.Drawing;

/// <summary>
/// Measures a cell's bounds from the property id, choosing which shape takes the insets.
/// </summary>
internal sealed class CellBoundsRenderer : TextLayoutBase4
{
    public override RectangleF MeasureBounds(Point22 point)
    {
        Argument2 first = GetShape(0);
        Argument2 second = GetShapeAlt(0);
        Argument2 target;
        RectangleF result;
        switch ((PropertyId)GetSize().GetPropertyId())
        {
            // Both ids share one branch: the point's Y becomes the width and the second shape's
            // slot becomes the height.
            case PropertyId.PR_LEFT:
            case PropertyId.PR_RETRIEVE_BOUNDARY:
                target = first;
                result = new RectangleF(0f, 0f, (float)point.Y, (float)((ITimingValues)GetExtent()).GetSlot(second));
                break;
            case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
                target = second;
                // Right-aligned: x is the point's X minus the first shape's slot width.
                result = new RectangleF((float)(point.X - ((ITimingValues)GetExtent()).GetSlot(first)), 0f, (float)((ITimingValues)GetExtent()).GetSlot(first), (float)point.Y);
                break;
            default:
                target = second;
                result = new RectangleF(0f, 0f, (float)((ITimingValues)GetExtent()).GetSlot(first), (float)point.Y);
                break;
        }

        // The insets are applied to a copy of result, since RectangleF is a value type, and the
        // value returned is the unadjusted rectangle.
        ApplyInsets(result, DefaultPen.GetDefault(), target);
        return result;
    }

    internal override string GetInternalName()
    {
        return StringDecoder2.GetString(1580694841);
    }

    public override string GetName()
    {
        return StringDecoder2.GetString(1580692144);
    }

    public override int GetCode()
    {
        return 61;
    }
}
