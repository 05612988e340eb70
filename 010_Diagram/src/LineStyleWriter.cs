/// <summary>
/// Writes a line style as a packed record: a leading 1, the width, the cap and join codes, fixed
/// flag bits, an optional miter limit, and then the brush through a FillWriter. WriteNoStyle writes
/// only a leading 0.
/// </summary>
internal sealed class LineStyleWriter : DocumentWrapper {
    public LineStyleWriter(PageWriter2 writer) : base(writer) {
    }

    public void WriteLineFormat(LineStyle2 style) {
        GetOwner().iic(1);
        // The width is rounded to an int and then cut to 16 bits, so 2.6 becomes 3 and values
        // outside the short range wrap around.
        GetOwner().iid((int)(short)DataConversionHelper.RoundToInt32(style.GetWidth()));
        GetOwner().iid(ToCapCode(style.GetEndCap()), 2, false);
        int joinCode = ToJoinCode(style.GetLineJoin());
        GetOwner().iid(joinCode, 2, false);
        GetOwner().iic(true, false);
        GetOwner().iic(false, false);
        GetOwner().iic(false, false);
        GetOwner().iic(false, false);
        GetOwner().iid(0, 5, false);
        GetOwner().iic(false, false);
        GetOwner().iid(ToCapCode(style.GetStartCap()), 2, false);
        // The miter limit is written only when the join code is 2, which covers the Miter and
        // MiterClipped joins.
        if (joinCode == 2) {
            GetOwner().iid((int)(short)DataConversionHelper.RoundToInt32(style.GetMiterLimit()));
        }
        FillWriter fillWriter = new FillWriter(GetWrapped());
        fillWriter.WriteFillByType(style.GetBrush());
    }

    public void WriteNoStyle() {
        GetOwner().iic(0);
    }

    private static int ToCapCode(System.Drawing.Drawing2D.LineCap cap) {
        switch (cap) {
        case System.Drawing.Drawing2D.LineCap.Round:
        case System.Drawing.Drawing2D.LineCap.RoundAnchor:
            return 0;
        case System.Drawing.Drawing2D.LineCap.Square:
        case System.Drawing.Drawing2D.LineCap.SquareAnchor:
            return 2;
        // All other caps, such as Flat or Triangle, map to 1.
        default:
            return 1;
        }
    }

    private static int ToJoinCode(System.Drawing.Drawing2D.LineJoin join) {
        System.Drawing.Drawing2D.LineJoin value = join;
        switch (value) {
        case System.Drawing.Drawing2D.LineJoin.Round:
            return 0;
        case System.Drawing.Drawing2D.LineJoin.Bevel:
            return 1;
        case System.Drawing.Drawing2D.LineJoin.Miter:
        case System.Drawing.Drawing2D.LineJoin.MiterClipped:
            return 2;
        default:
            // Joins not listed above fall back to 1, the same code as Bevel.
            return 1;
        }
    }
}
