/*
 * Formats drawing values as text, rounding numbers through FormatNumber to the decimals count
 * fixed in the constructor. Lengths are converted from points to millimeters before rounding.
 * Colors become their R, G and B channels. Pen joins, caps, dash caps and wrap modes map to fixed
 * StringTable strings. GetOffsetValues and GetNonZeroValues rework a pen's dash pattern: one unit
 * moves between alternating entries when asked for, then entries at or below zero are lifted.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class ColorNameResolver
{
    /// <summary>
    /// Rounding used by FormatNumber, and through it by every length, matrix and array formatter
    /// here.
    /// </summary>
    private int decimals;

    internal ColorNameResolver(int decimals)
    {
        this.decimals = decimals;
    }

    /// <summary>
    /// Multiplies the inch value from UnitConverter2.PointsToInches by 25.4 millimeters per inch;
    /// if 72 points yield 1 inch, the result is 25.4.
    /// </summary>
    internal double ToMillimeters(double value)
    {
        return UnitConverter2.PointsToInches(value) * 25.4;
    }

    internal string FormatMillimeters(double value)
    {
        return FormatNumber(ToMillimeters(value));
    }

    /// <summary>
    /// Writes R, G and B in that order, separated by single spaces. The alpha channel is dropped
    /// and the decimals setting is not used.
    /// </summary>
    internal string FormatColor(Color color)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(NumberFormatter.aped(color.R));
        stringBuilder.Append(' ');
        stringBuilder.Append(NumberFormatter.aped(color.G));
        stringBuilder.Append(' ');
        stringBuilder.Append(NumberFormatter.aped(color.B));
        return stringBuilder.ToString();
    }

    internal string FormatMatrix(Matrix matrix)
    {
        // Matrix.Elements lists m11, m12, m21, m22, dx, dy. Only the last two are offsets, so only
        // they are converted to millimeters. The four scale and rotation terms are written as
        // plain rounded numbers.
        float[] elements = matrix.Elements;
        StringBuilder stringBuilder = new StringBuilder(64);
        stringBuilder.Append(FormatNumber(elements[0]));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatNumber(elements[1]));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatNumber(elements[2]));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatNumber(elements[3]));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatUnit(elements[4]));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatUnit(elements[5]));
        return stringBuilder.ToString();
    }

    internal string FormatPoint(PointF point)
    {
        // Both coordinates are converted to millimeters and joined by a separator string from
        // StringTable; FormatSize uses the same separator.
        return FormatUnit(point.X) + StringTable.xjd(-301352415) + FormatUnit(point.Y);
    }

    internal string FormatSize(SizeF size)
    {
        return FormatUnit(size.Width) + StringTable.xjd(-301352415) + FormatUnit(size.Height);
    }

    internal string FormatRectangle(RectangleF rect)
    {
        StringBuilder stringBuilder = new StringBuilder(64);
        stringBuilder.Append(FormatUnit(rect.X));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatUnit(rect.Y));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatUnit(rect.Width));
        stringBuilder.Append(' ');
        stringBuilder.Append(FormatUnit(rect.Height));
        return stringBuilder.ToString();
    }

    internal string FormatNumber(double value)
    {
        return NumberFormatter.aped(value, decimals);
    }

    internal string FormatUnit(double value)
    {
        return FormatNumber(ToMillimeters(value));
    }

    internal string FormatLineJoin(LineJoin lineJoin)
    {
        // Bevel and any unlisted value share one string, and Miter and MiterClipped share another.
        // The id for Round is the one FormatLineCap and FormatDashCap also use for their round
        // cases.
        return lineJoin switch
        {
            LineJoin.Bevel => StringTable.xjd(-301248594),
            LineJoin.Miter or LineJoin.MiterClipped => StringTable.xjd(-301248614),
            LineJoin.Round => StringTable.xjd(-301248618),
            _ => StringTable.xjd(-301248594),
        };
    }

    internal string FormatLineCap(LineCap lineCap)
    {
        // Round and RoundAnchor share one string, and Square and SquareAnchor share another. Every
        // other cap falls to the default id, which FormatDashCap also uses for its default.
        return lineCap switch
        {
            LineCap.Round or LineCap.RoundAnchor => StringTable.xjd(-301248618),
            LineCap.Square or LineCap.SquareAnchor => StringTable.xjd(-301248513),
            _ => StringTable.xjd(-301248638),
        };
    }

    internal string FormatDashCap(DashCap dashCap)
    {
        return dashCap switch
        {
            DashCap.Round => StringTable.xjd(-301248618),
            DashCap.Triangle => StringTable.xjd(-301248534),
            _ => StringTable.xjd(-301248638),
        };
    }

    internal string FormatFloatArray(float[] ds)
    {
        // A null or empty array yields an empty string. Otherwise entries are rounded, not
        // converted to millimeters, and joined by single spaces with no trailing space.
        if (ds == null || ds.Length == 0)
        {
            return string.Empty;
        }

        StringBuilder stringBuilder = new StringBuilder();
        for (int num = 0; num < ds.Length; num++)
        {
            stringBuilder.Append(FormatNumber(ds[num]));
            if (num < ds.Length - 1)
            {
                stringBuilder.Append(' ');
            }
        }

        return stringBuilder.ToString();
    }

    internal string FormatWrapMode(WrapMode wrapMode)
    {
        return wrapMode switch
        {
            WrapMode.Clamp => StringTable.xjd(-301362751),
            WrapMode.Tile => StringTable.xjd(-301362751),
            WrapMode.TileFlipX => StringTable.xjd(-301248549),
            WrapMode.TileFlipY => StringTable.xjd(-301353024),
            WrapMode.TileFlipXY => StringTable.xjd(-301248559),
            _ => StringTable.xjd(-301362751),
        };
    }

    /// <summary>
    /// Takes the array from PathPainter.GetDashPattern, adjusts it in place through ApplyCapOffset
    /// and returns that same array object.
    /// </summary>
    [BoolFlag(true)]
    internal static float[] GetOffsetValues(StrokePen pen, bool isStroke)
    {
        float[] dashPattern = PathPainter.GetDashPattern(pen);
        ApplyCapOffset(pen, dashPattern, isStroke);
        return dashPattern;
    }

    /// <summary>
    /// With isStroke false, every entry is written back unchanged. With isStroke true, entries
    /// where BinaryHelpers.IsOdd(i) holds gain 1 and the others lose 1; if that holds for index 1
    /// only, {3, 2} becomes {2, 3}.
    /// </summary>
    private static void ApplyCapOffset(StrokePen pen, float[] ds, bool isStroke)
    {
        for (int i = 0; i < ds.Length; i++)
        {
            if (BinaryHelpers.IsOdd(i))
            {
                float num = ds[i];
                if (isStroke)
                {
                    num += 1f;
                }

                ds[i] = num;
                continue;
            }

            float num2 = ds[i];
            if (isStroke)
            {
                num2 -= 1f;
            }

            ds[i] = num2;
        }
    }

    internal float[] GetNonZeroValues(StrokePen pen)
    {
        // The offset is applied when either LineCap from pen.bgdu() or pen.bgdv() is Round or
        // Square, or when the DashCap from pen.bgdw() is Round.
        bool hasCap = pen.bgdu() == LineCap.Round || pen.bgdu() == LineCap.Square || pen.bgdv() == LineCap.Round || pen.bgdv() == LineCap.Square;
        bool flag = pen.bgdw() == DashCap.Round;
        float[] array = GetOffsetValues(pen, hasCap || flag);
        for (int i = 0; i < array.Length; i++)
        {
            // A zero or negative entry, for example from a 1-unit or shorter dash after the offset, is raised to 0.01 so
            // no pattern element is exactly zero.
            if ((double)array[i] <= 0.0)
            {
                array[i] = 0.01f;
            }
        }

        return array;
    }
}
