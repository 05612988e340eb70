/// <summary>
/// Formats a curve segment by filling a format string from the string table with nine values: a
/// comma, another table string, the segment's type letter and the X1/Y1, X2/Y2 and X/Y coordinates,
/// each passed through FloatFormatter2.dbmr.
/// </summary>
internal sealed class CurvePathFormatter : FormatterBase<CurveSegment> {
    public override string Format(CurveSegment segment, xjs options)
    {
        string format = StringTable2.GetString2(2121944655);
        object[] args = new object[9];
        args[0] = ',';
        args[1] = StringTable2.GetString2(2122307402);
        args[2] = segment.PathSegTypeAsLetter;
        args[3] = FloatFormatter2.dbmr(segment.X1);
        args[4] = FloatFormatter2.dbmr(segment.Y1);
        args[5] = FloatFormatter2.dbmr(segment.X2);
        args[6] = FloatFormatter2.dbmr(segment.Y2);
        args[7] = FloatFormatter2.dbmr(segment.X);
        args[8] = FloatFormatter2.dbmr(segment.Y);
        return string.Format(format, args);
    }
}
