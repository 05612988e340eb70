/// <summary>
/// Measures a box from a point and a size property, choosing which axis gets the extent slot, and
/// reports a fixed tag name, display name and type code.
/// </summary>
internal sealed class CellBoxLayout : PrecedenceAware
{
    public override System.Drawing.RectangleF MeasureBounds(Point22 point)
    {
        Argument2 shape = GetShape(0);
        Argument2 altShape = GetShapeAlt(0);
        var propertyId = (PropertyId)GetSize().GetValue();

        Argument2 decorationShape = altShape;
        // By default the shape's extent slot is the width and point.X the height, with the top at
        // point.Y minus that slot.
        var bounds = new System.Drawing.RectangleF(0, (float)(point.Y - ((ITimingValues)GetExtent()).GetSlot(shape)), (float)((ITimingValues)GetExtent()).GetSlot(shape), (float)point.X);
        // For any property other than PR_LEFT and PR_RETRIEVE_BOUNDARY the axes swap: point.X
        // becomes the width, the alternate shape's slot becomes the height, and the primary shape
        // is used for decorations.
        if(propertyId != PropertyId.PR_LEFT && propertyId != PropertyId.PR_RETRIEVE_BOUNDARY)
        {
            decorationShape = shape;
            bounds = new System.Drawing.RectangleF(0, (float)(point.Y - ((ITimingValues)GetExtent()).GetSlot(altShape)), (float)point.X, (float)((ITimingValues)GetExtent()).GetSlot(altShape));
        }

        // Decoration adjustment with the default pen runs only when precedence equals 48.
        if(this.GetPrecedence() == 48)
        {
            this.AdjustBoundsForDecorations(bounds, DefaultPen.GetPen(), decorationShape);
        }

        return bounds;
    }
    internal override string GetTagName()
    {
        return StringDecoder2.GetString(1580655899);
    }
    public override string GetDisplayName()
    {
        return StringDecoder2.GetString(1580716221);
    }
    public override int GetTypeCode()
    {
        return 56;
    }
}
