/// <summary>
/// Writes one shape record through the wrapped page writer. It opens a record header, writes the
/// shape id, writes the geometry's bounds twice (each edge rounded to an integer), and writes a
/// fixed run of zero and one values. It then writes the fill, the line format, path markers around
/// the text, and closes the header tagged as a shape. The geometry's own fill target is used only
/// when it exists and RectangleDetector accepts the geometry as a rectangle; otherwise a
/// transparent white solid fill is written. A missing line style becomes an empty-color line of
/// width 1. Header.Begin and End bracket every write, so all writes must stay between them.
/// </summary>
internal sealed class ShapeDrawer : DocumentWrapper
{
    public ShapeDrawer(PageWriter2 writer)
        : base(writer)
    {
    }

    public void DrawShape(ShapeGeometry geometry, short shapeId)
    {
        RecordHeaderWriter header = new RecordHeaderWriter(GetWrapped());
        header.Begin();
        GetOwner().WriteValue((int)shapeId);
        System.Drawing.RectangleF bounds = BoundsCalculator2.GetBounds(geometry);
        GetOwner().WriteBounds(DataConversionHelper.RoundToInt32((double)bounds.Left), DataConversionHelper.RoundToInt32((double)bounds.Right), DataConversionHelper.RoundToInt32((double)bounds.Top), DataConversionHelper.RoundToInt32((double)bounds.Bottom));
        GetOwner().WriteBounds(DataConversionHelper.RoundToInt32((double)bounds.Left), DataConversionHelper.RoundToInt32((double)bounds.Right), DataConversionHelper.RoundToInt32((double)bounds.Top), DataConversionHelper.RoundToInt32((double)bounds.Bottom));
        GetOwner().WriteValue(0, 5, false);
        GetOwner().WriteValue(0, 1, false);
        GetOwner().WriteValue(0, 1, false);
        GetOwner().WriteValue(0, 1, false);
        MarkupNode fill = geometry.GetGeometryTarget() != null && RectangleDetector.IsRectangle(geometry)
            ? geometry.GetGeometryTarget()
            : new SolidFillShape(ArgbColor.TransparentWhite);
        FillWriter fillWriter = new FillWriter(GetWrapped());
        fillWriter.WriteFill(fill);
        LineStyle2 line = geometry.GetOwner3() != null ? geometry.GetOwner3() : new LineStyle2(ArgbColor.Empty, 1f);
        LineStyleWriter lineWriter = new LineStyleWriter(GetWrapped());
        lineWriter.WriteLineFormat(line);
        GetOwner().WriteValue(1, 4, false);
        GetOwner().WriteValue(1, 4, false);
        PathWriter path = new PathWriter(GetWrapped());
        path.AddClose();
        path.AddEnd();
        TextWriter2 textWriter = new TextWriter2(GetWrapped());
        textWriter.Write(geometry);
        path.AddStart();
        header.End(EntryFlag2.Shape);
    }
}
