/*
 * Turns path drawing calls into text appended to the current page of a ContentWriter3, then passes
 * each call on to the base DrawingOperationsEx. Each point becomes two formatted coordinates, each
 * followed by a separator, and then an operator. The operator comes from one of two sets chosen at
 * construction. FormatCoordinate either truncates to an integer or prints the double in a fixed
 * culture's format. On the double path it zeroes tiny values, avoids exponent notation and cuts
 * the text after the last match of a looked-up string.
 */
using System;
using System.Globalization;

internal sealed class PathCoordinateWriter : DrawingOperationsEx
{
    private readonly ContentWriter3 writer;

    private readonly bool integerCoordinates;

    private string lineToOperator;

    private string moveToOperator;

    private string curveToOperator;

    private string closePathOperator;

    /// <summary>
    /// Shared by all instances, so coordinate text does not depend on the current thread's culture.
    /// </summary>
    private static readonly NumberFormatInfo numberFormat = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351)).NumberFormat;

    /// <summary>
    /// Values whose magnitude is below 1e-14 are printed as 0.
    /// </summary>
    private static readonly double epsilon = Math.Pow(10.0, -14.0);

    public PathCoordinateWriter(ContentWriter3 writer, bool alternateOperators, bool integerCoordinates)
    {
        this.writer = writer;
        this.integerCoordinates = integerCoordinates;
        // The flag picks one operator set once; the fields are not changed afterwards.
        if (alternateOperators)
        {
            lineToOperator = StringTable5.Lookup(-844752823);
            moveToOperator = StringTable5.Lookup(-844715329);
            curveToOperator = StringTable5.Lookup(-844715193);
            closePathOperator = StringTable5.Lookup(-844726521);
        }
        else
        {
            lineToOperator = StringTable5.Lookup(-844715185);
            moveToOperator = StringTable5.Lookup(-844715182);
            curveToOperator = StringTable5.Lookup(-844715163);
            closePathOperator = StringTable5.Lookup(-844715145);
        }
    }

    public override void lineToPoint(double x, double y)
    {
        writer.AppendToCurrentPage(FormatCoordinate(x) + StringTable5.Lookup(-844756260) + FormatCoordinate(y) + StringTable5.Lookup(-844756260) + lineToOperator);
        // Text is appended before the base call, so page output follows the order of the calls.
        base.lineToPoint(x, y);
    }

    public override void moveTo(double x, double y)
    {
        writer.AppendToCurrentPage(FormatCoordinate(x) + StringTable5.Lookup(-844756260) + FormatCoordinate(y) + StringTable5.Lookup(-844756260) + moveToOperator);
        base.moveTo(x, y);
    }

    public override void appendCurveToPoint(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        // The separator placed before the curve operator is looked up separately from the one used
        // between coordinates.
        writer.AppendToCurrentPage(FormatCoordinate(x1) + StringTable5.Lookup(-844756260) + FormatCoordinate(y1) + StringTable5.Lookup(-844756260) + FormatCoordinate(x2) + StringTable5.Lookup(-844756260) + FormatCoordinate(y2) + StringTable5.Lookup(-844756260) + FormatCoordinate(x3) + StringTable5.Lookup(-844756260) + FormatCoordinate(y3) + StringTable5.Lookup(-844715257) + curveToOperator);
        base.appendCurveToPoint(x1, y1, x2, y2, x3, y3);
    }

    public override void closePath()
    {
        writer.AppendToCurrentPage(closePathOperator);
        base.closePath();
    }

    protected string FormatCoordinate(double value)
    {
        if (integerCoordinates)
        {
            // The cast truncates toward zero: 2.9 gives "2" and -2.9 gives "-2", and the cutting
            // below is skipped.
            return Convert.ToString((int)value);
        }
        double num = Math.Abs(value);
        // 1e-15 becomes 0 here and prints as "0"; an exact 0 skips the test.
        if (num > 0.0 && num < epsilon)
        {
            value = 0.0;
        }
        string text = Convert.ToString(value, numberFormat);
        // Exponent form, as for 1E-06, is rewritten with plain decimals before the cut.
        if (text.IndexOf('E') >= 0)
        {
            text = value.ToString("0.##############", numberFormat);
        }
        // Keeps at most six characters after the last match of the looked-up text. If there is no
        // match, the whole text is kept. A match at index 3 in a 15-character string keeps 10
        // characters.
        int num2 = text.LastIndexOf(StringTable5.Lookup(-844757322));
        num2 = num2 < 0 ? text.Length : Math.Min(num2 + 7, text.Length);
        return text.Substring(0, num2);
    }
}
