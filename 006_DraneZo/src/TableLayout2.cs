/*
 * A shape element that captures document metadata and the caption and cell property values when it
 * reads its identity, then uses the metadata to compute its inner bounds. MeasureBounds chooses
 * two horizontal insets according to the size property, takes two vertical insets from the
 * metadata's Width and Height values, and subtracts them from the given point. The caption count
 * also decides whether an extra call is made while the identity is read.
 */
using System.Drawing;

// ReSharper disable once CheckNamespace
internal sealed class TableLayout2 : ShapeElement
{
    private DocumentMetadata metadata;

    private ITimingValues captions;

    private BlockValue cells;

    public override void ReadIdentity(ParseContext a)
    {
        base.ReadIdentity(a);
        metadata = a.albo();
        captions = a.alau(PropertyId.FO_TABLE_CAPTION).__n1b5b28726e7004ba7e36b5cc();
        cells = a.alau(PropertyId.FO_TABLE_CELL).__na0ba9654c4432c8d4b8ad9cf();
        // The extra call is made only when there is more than one caption and the height equals
        // 126.
        if (GetCaptionCount() > 1 && GetHeight() == 126)
            ajws().__n9ab5e35868808cbc3adc5aad(this, ajxd(), ajwm());
    }

    public DocumentMetadata GetLayout()
    {
        return metadata;
    }

    public int GetCaptionCount()
    {
        return captions.GetSlot();
    }

    public int GetCellCount()
    {
        return ((ITimingValues)cells).GetSlot();
    }

    public override RectangleF MeasureBounds(Point22 a)
    {
        Argument2 shape = base.GetShape(5);
        Argument2 shapeAlt = base.GetShapeAlt(5);
        int num;
        int num2;
        // The size property decides which metadata values become num and num2: Title and Subtitle
        // for PR_LEFT or PR_RETRIEVE_BOUNDARY, Subject then Author for the hyphenation case, and
        // Author then Subject otherwise.
        switch ((PropertyId)base.GetSize().byin())
        {
            default:
                num = ((ITimingValues)metadata.Author).GetSlot(shape);
                num2 = ((ITimingValues)metadata.Subject).GetSlot(shape);
                break;
            case PropertyId.PR_LEFT:
            case PropertyId.PR_RETRIEVE_BOUNDARY:
                num = ((ITimingValues)metadata.Title).GetSlot(shape);
                num2 = ((ITimingValues)metadata.Subtitle).GetSlot(shape);
                break;
            case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
                num = ((ITimingValues)metadata.Subject).GetSlot(shape);
                num2 = ((ITimingValues)metadata.Author).GetSlot(shape);
                break;
        }

        int num3 = ((ITimingValues)metadata.Width.crhp(shapeAlt).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(shapeAlt);
        int num4 = ((ITimingValues)metadata.Height.crhp(shapeAlt).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(shapeAlt);
        // For a point of (200, 100) with num 10, num2 20, num3 5 and num4 15, the result is x 10,
        // y 5, width 170 and height 80.
        return new RectangleF(num, num3, a.X - num - num2, a.Y - num3 - num4);
    }

    internal override string __ncde9d737cc4c705240bd37fc()
    {
        return StringDecoder2.GetString(1580719516);
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580716094);
    }

    public override int GetTypeCode()
    {
        return 58;
    }
}
