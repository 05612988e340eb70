using System.Drawing.Drawing2D;

/// <summary>
/// Writes the pen object. Pen is one of the device independent graphics
/// objects, that describes how to draw lines and outlines.
/// </summary>
internal sealed class PenRecordWriter : SessionHolder
{
    /// <summary>
    /// Writes the given pen.
    /// </summary>
    /// <param name="source">Pen object to write.</param>
    public void WritePath(StrokeStyle5 source)
    {
        // Byte 1 marks that a pen is present, and ClosePath writes 0 for an absent pen.
        GetSnapshot().WriteByte(1);

        // The width is rounded to a whole number and stored as a 16-bit value. Widths above 32767
        // do not fit.
        GetSnapshot().WriteInt16((short)UtilityHelpers.RoundToInt(source.Width()));
        GetSnapshot().WriteUnsigned(ConvertLineCap(source.StartCap()), 2, false);

        int lineJoin = ConvertLineJoin(source.LineJoin());
        GetSnapshot().WriteUnsigned(lineJoin, 2, false);

        // These flags and the 5-bit zero field are fixed values. Their count and order must match
        // the record layout, so the end cap lands in the right position.
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);

        GetSnapshot().WriteUnsigned(0, 5, false);
        GetSnapshot().WriteFlag(false, false);

        GetSnapshot().WriteUnsigned(ConvertLineCap(source.EndCap()), 2, false);

        // The miter limit is written only when the join is miter, code 2, so a reader has to apply
        // the same test.
        if (lineJoin == 2)
            GetSnapshot().WriteInt16((short)UtilityHelpers.RoundToInt(source.MiterLimit()));

        // The brush shares the same inner session, so its bytes follow directly after the pen
        // fields.
        BrushRecordWriter synth = new BrushRecordWriter(GetInner());
        synth.WriteBrushData(source.Brush());
    }

    /// <summary>
    /// Writes the lack of the pen object.
    /// </summary>
    public void ClosePath() {
        GetSnapshot().WriteByte(0); // joPenOperation
    }

    private static int ConvertLineCap(LineCap cap) {
        switch (cap)
        {
            case LineCap.Square:
            case LineCap.SquareAnchor:
                return 2; // square
            case LineCap.Round:
            case LineCap.RoundAnchor:
                return 0; // round
            default:
                // Flat, triangle and custom caps all map to 1, the flat code.
                return 1; // flat
        }
    }

    private static int ConvertLineJoin(LineJoin join) {
        switch (join)
        {
            case LineJoin.Round:
                return 0;
            case LineJoin.Bevel:
                return 1;
            case LineJoin.Miter:
            case LineJoin.MiterClipped:
                return 2;
            default:
                // Unknown joins fall back to bevel, code 1.
                return 1;
        }
    }
}
