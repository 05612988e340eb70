/*
 * Describes how a line is stroked: pen, width, cap, join, miter limit and dash settings.
 * SetDashStyle selects one of the shared static patterns, while SetDashArray stores a caller's
 * array and switches the style to Custom. Static helpers turn caps, joins, dash styles and dash
 * arrays into text, and DashArrayToString scales each entry as it writes it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Text;
#pragma warning disable 1591

internal sealed class StrokeStyle2
{
    private Pen3 pen;
    /// <summary>
    /// Starts empty, which matches the enum's zero value DashStyle.Solid held by dashStyle.
    /// </summary>
    private float[] dashArray = EmptyPattern;
    private float dashOffset;
    private DashStyle dashStyle;
    private float width = 0.4f;
    private LineCap capStyle;
    private LineJoin joinStyle;
    private float miterLimit = 10f;

    /// <summary>
    /// Pattern entries alternate dash and gap lengths. DashArrayToString writes even and odd
    /// indexes with different prefixes.
    /// </summary>
    private static readonly float[] DotPattern = new[] { 0.4f, 2f };
    private static readonly float[] DotWidePattern = new[] { 0.4f, 4f };
    private static readonly float[] DotNarrowPattern = new[] { 0.4f, 1f };

    private static readonly float[] DashPattern = new[] { 3f, 3f };
    private static readonly float[] DashWidePattern = new[] { 3f, 6f };
    private static readonly float[] DashNarrowPattern = new[] { 3f, 2f };

    private static readonly float[] DashDotPattern = new[] { 3f, 2f, 0.4f, 2f };
    private static readonly float[] DashDotWidePattern = new[] { 3f, 4f, 0.4f, 4f };
    private static readonly float[] DashDotNarrowPattern = new[] { 3f, 1f, 0.4f, 1f };

    private static readonly float[] DashDotDotPattern = new[] { 3f, 2f, 0.4f, 2f, 0.4f, 2f };
    private static readonly float[] DashDotDotWidePattern = new[] { 3f, 4f, 0.4f, 4f, 0.4f, 4f };
    private static readonly float[] DashDotDotNarrowPattern = new[] { 3f, 1f, 0.4f, 1f, 0.4f, 1f };

    private static readonly float[] EmptyPattern = new float[0];

    /// <summary>
    /// A null pen throws. The given width replaces the 0.4 default set in the field initializer.
    /// </summary>
    public StrokeStyle2(Pen3 style, float lineWidth)
    {
        if (style == null)
        {
            throw new ArgumentNullException(StringTable.GetString(390539493));
        }

        pen = style;
        width = lineWidth;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public Pen3 GetPen()
    {
        return pen;
    }

    public void SetPen(Pen3 value)
    {
        pen = value;
    }

    public LineCap GetCapStyle()
    {
        return capStyle;
    }

    public void SetCapStyle(LineCap value)
    {
        capStyle = value;
    }

    /// <summary>
    /// Square and Round get their own names, and every other cap, Flat included, gets the third.
    /// The Round entry uses the same table key as JoinStyleName's Round.
    /// </summary>
    internal static string CapStyleName(LineCap cap)
    {
        if (cap == LineCap.Square)
        {
            return StringTable.GetString(391278498);
        }

        if (cap == LineCap.Round)
        {
            return StringTable.GetString(391277663);
        }

        return StringTable.GetString(391277957);
    }

    public LineJoin GetJoinStyle()
    {
        return joinStyle;
    }

    public void SetJoinStyle(LineJoin value)
    {
        joinStyle = value;
    }

    /// <summary>
    /// Bevel and Round get their own names, and any other join, Miter included, gets the third.
    /// </summary>
    internal static string JoinStyleName(LineJoin join)
    {
        if (join == LineJoin.Bevel)
        {
            return StringTable.GetString(391277668);
        }

        if (join == LineJoin.Round)
        {
            return StringTable.GetString(391277663);
        }

        return StringTable.GetString(391277968);
    }

    public float GetMiterLimit()
    {
        return miterLimit;
    }

    public void SetMiterLimit(float value)
    {
        miterLimit = value;
    }

    public float GetDashOffset()
    {
        return dashOffset;
    }

    public void SetDashOffset(float value)
    {
        dashOffset = value;
    }

    public DashStyle GetDashStyle()
    {
        return dashStyle;
    }

    /// <summary>
    /// Predefined styles point dashArray at the shared static arrays. GetDashArray returns these
    /// directly, so changing their elements changes the pattern for every instance using them.
    /// </summary>
    public void SetDashStyle(DashStyle value)
    {
        dashStyle = value;
        switch (dashStyle)
        {
            case DashStyle.Solid:
                dashArray = EmptyPattern;
                break;
            case DashStyle.Dash:
                dashArray = DashPattern;
                break;
            case DashStyle.DashDot:
                dashArray = DashDotPattern;
                break;
            case DashStyle.DashDotDot:
                dashArray = DashDotDotPattern;
                break;
            case DashStyle.Dot:
                dashArray = DotPattern;
                break;
            default:
                throw new ArgumentException(StringTable.GetString(391499541));
            // Custom keeps whatever array is already stored, normally one set through
            // SetDashArray.
            case DashStyle.Custom:
                break;
        }
    }

    public float[] GetDashArray()
    {
        return dashArray;
    }

    /// <summary>
    /// The reference is stored without copying and an empty array is accepted. The style then
    /// becomes Custom, so a later GetDashStyle no longer reports a predefined pattern.
    /// </summary>
    public void SetDashArray(float[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetString(390539504));
        }

        dashArray = value;
        dashStyle = DashStyle.Custom;
    }

    /// <summary>
    /// Solid, Custom and any other unlisted style yield an empty string.
    /// </summary>
    internal static string DashStyleName(DashStyle style)
    {
        switch (style)
        {
            case DashStyle.Dot:
                return StringTable.GetString(391532166);
            case DashStyle.Dash:
                return StringTable.GetString(391532179);
            case DashStyle.DashDot:
                return StringTable.GetString(390541071);
            case DashStyle.DashDotDot:
                return StringTable.GetString(390541084);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns null for a null or empty array. Each entry is multiplied by scale and written with
    /// the invariant culture, so the decimal separator is always a point. For example, {3, 2} with
    /// scale 2 writes 6 after the even-index prefix and 4 after the odd-index prefix, each followed
    /// by the shared suffix.
    /// </summary>
    internal static string DashArrayToString(float[] array, float scale)
    {
        float num;

        if (array == null || array.Length == 0)
        {
            return null;
        }
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < array.Length; i++)
        {
            if (i % 2 == 0)
            {
                num = array[i] * scale;
                stringBuilder.Append(StringTable.GetString(390541088)).Append(num.ToString(Culture.Invariant)).Append(StringTable.GetString(390541118));
            }
            else
            {
                num = array[i] * scale;
                stringBuilder.Append(StringTable.GetString(390541108)).Append(num.ToString(Culture.Invariant)).Append(StringTable.GetString(390541118));
            }
        }

        // Trailing spaces left by the last suffix are trimmed off.
        return stringBuilder.ToString().TrimEnd(' ');
    }
}
