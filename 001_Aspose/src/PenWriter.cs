/*
 * Translates System.Drawing brushes and pens into the call sequence of an IDrawOutput. Colors are
 * flattened to opaque by blending over white. Widths and dash lengths are scaled by 20. For pens
 * the order is color, width, cap, join, optional miter limit, and then dash data, which is emitted
 * only for non-solid dash styles. Dash arrays come from fixed patterns or the pen's custom array,
 * always cloned before scaling so the shared arrays stay unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PenWriter
{
    private BinaryPropertyWriter propertyWriter;

    private IDrawOutput output;

    internal PenWriter(IDrawOutput context, BinaryPropertyWriter options)
    {
        output = context;
        propertyWriter = options;
    }

    /// <summary>
    /// Dash and gap lengths in units of pen width, alternating dash then gap; they are scaled by
    /// ScaleDashArray.
    /// </summary>
    private static readonly float[] solidPattern = new float[0];
    private static readonly float[] dashPattern = new float[2] { 3f, 1f };
    private static readonly float[] dotPattern = new float[2] { 1f, 1f };
    private static readonly float[] dashDotPattern = new float[4] { 3f, 1f, 1f, 1f };
    private static readonly float[] dashDotDotPattern = new float[6] { 3f, 1f, 1f, 1f, 1f, 1f };

    internal void WriteBrush(Brush brush, bool stroke)
    {
        // Only solid brushes produce output; any other brush type writes nothing.
        SolidBrush val = brush as SolidBrush;
        if (val != null)
        {
            System.Drawing.Color color = val.Color;
            if (color.A < byte.MaxValue)
            {
                // Translucent colors are pre-blended over opaque white. For example, alpha 128
                // with red 0 gives red round(255 * 127/255) = 127.
                color = BlendOverBackground(color, System.Drawing.Color.FromArgb(255, 255, 255, 255));
            }

            output.bcnf(color, stroke);
        }
    }

    internal void WritePen(StrokePen p)
    {
        if (p.bgea() == PenType.SolidColor)
        {
            System.Drawing.Color color = p.bgds();
            if (color.A < byte.MaxValue)
            {
                color = BlendOverBackground(color, System.Drawing.Color.FromArgb(255, 255, 255, 255));
            }

            output.bcnf(color, true);
        }

        // Negative widths become 0; otherwise the width is multiplied by 20, so width 1.5 is
        // written as 30.
        output.bcnf((p.bgdt() < 0f) ? 0f : (p.bgdt() * 20f));

        int num = (int)GetLineCap(p);
        output.bcnf(num);
        int num2 = (int)GetLineJoin(p);
        output.bcng(num2);
        // The extra value (the miter limit) is written for Miter and MiterClipped, while any join
        // GetLineJoin does not recognise also maps to MiterClipped.
        if (p.bgdx() == System.Drawing.Drawing2D.LineJoin.Miter || p.bgdx() == System.Drawing.Drawing2D.LineJoin.MiterClipped)
        {
            output.bcng(p.bgdz());
        }

        // Solid lines stop here, so neither a dash cap nor a dash array is written for them.
        if (p.bgdy() == System.Drawing.Drawing2D.DashStyle.Solid)
        {
            return;
        }

        int num3 = 0;
        // A dash cap is written only when the line-cap code is 0; otherwise it stays 0 and the
        // line cap alone marks the marker-line case below.
        if (num == 0)
        {
            num3 = (int)GetDashCap(p);
            output.bcnf(num3);
        }

        // The dash array is emitted only when the pen carries a non-empty custom array, even for
        // preset styles, whose own patterns are then used instead of it.
        if (p.bgeg() != null && p.bgeg().Length != 0)
        {
            float[] array = GetDashArray(p, num != 0 || num3 != 0);
            output.bcnf(array, p.bged() * 20f);
        }
    }

    private static CapCode GetLineCap(StrokePen p)
    {
        // The start cap is checked first; only when it is not Round, Square or Triangle is the end
        // cap consulted, and Flat is the fallback.
        System.Drawing.Drawing2D.LineCap lineCap = p.bgdu();
        switch (lineCap)
        {
            case System.Drawing.Drawing2D.LineCap.Round:
                return CapCode.Round;
            case System.Drawing.Drawing2D.LineCap.Square:
                return CapCode.Square;
            case System.Drawing.Drawing2D.LineCap.Triangle:
                return CapCode.Triangle;
            default:
                lineCap = p.bgdv();
                switch (lineCap)
                {
                    case System.Drawing.Drawing2D.LineCap.Round:
                        return CapCode.Round;
                    case System.Drawing.Drawing2D.LineCap.Square:
                        return CapCode.Square;
                    case System.Drawing.Drawing2D.LineCap.Triangle:
                        return CapCode.Triangle;
                    default:
                        return CapCode.Flat;
                }
        }
    }

    private static JoinCode GetLineJoin(StrokePen p)
    {
        switch (p.bgdx())
        {
            case System.Drawing.Drawing2D.LineJoin.Round:
                return JoinCode.Round;
            case System.Drawing.Drawing2D.LineJoin.Bevel:
                return JoinCode.Bevel;
            case System.Drawing.Drawing2D.LineJoin.Miter:
                return JoinCode.Miter;
            default:
                return JoinCode.MiterClipped;
        }
    }

    private static CapCode GetDashCap(StrokePen p)
    {
        // Only a Round dash cap is kept; every other dash cap becomes Flat.
        if (p.bgdw() == System.Drawing.Drawing2D.DashCap.Round)
        {
            return CapCode.Round;
        }

        return CapCode.Flat;
    }

    [BoolFlag(true)]
    internal static float[] GetDashArray(StrokePen p, bool markerLineCase)
    {
        System.Drawing.Drawing2D.DashStyle dashStyle = p.bgdy();
        float[] result;
        switch (dashStyle)
        {
            case System.Drawing.Drawing2D.DashStyle.Solid:
                result = solidPattern;
                break;
            case System.Drawing.Drawing2D.DashStyle.Dash:
                result = dashPattern;
                break;
            case System.Drawing.Drawing2D.DashStyle.Dot:
                result = dotPattern;
                break;
            case System.Drawing.Drawing2D.DashStyle.DashDot:
                result = dashDotPattern;
                break;
            case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                result = dashDotDotPattern;
                break;
            case System.Drawing.Drawing2D.DashStyle.Custom:
                result = p.bgeg();
                break;
            default:
                // Dash styles outside the six handled cases raise an InvalidData cells exception.
                throw CellsHelpers.CreateCellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301251394));
        }

        // The clone keeps the shared static patterns and the pen's own custom array from being
        // altered by the in-place scaling.
        result = (result.Clone() as float[]);
        ScaleDashArray(p, result, markerLineCase);
        return result;
    }

    private static void ScaleDashArray(StrokePen gs, float[] arr, bool markerLine)
    {
        // The scale is the pen width times 20, but at least 1, so a width of 0.01 still scales by
        // 1.
        float num = Math.Max(gs.bgdt() * 20f, 1f);
        for (int i = 0; i < arr.Length; i++)
        {
            // Entries where IsOdd(i) holds are gaps and the others are dashes. In the marker-line
            // case each dash shrinks by 1 and each gap grows by 1 before scaling, which keeps each
            // dash+gap total unchanged. For example, Dash {3,1} at width 1 becomes {40,40} instead
            // of {60,20}.
            if (BinaryHelpers.IsOdd(i))
            {
                float num2 = arr[i];
                if (markerLine)
                {
                    num2 += 1f;
                }

                arr[i] = num2 * num;
            }
            else
            {
                float num3 = arr[i];
                if (markerLine)
                {
                    num3 -= 1f;
                }

                arr[i] = num3 * num;
            }
        }
    }

    internal static System.Drawing.Color BlendOverBackground(System.Drawing.Color c1, System.Drawing.Color c2)
    {
        // Standard alpha compositing of c1 over c2, using c1's alpha only; c2's alpha is ignored
        // and the result is always fully opaque.
        double num = (double)(int)c1.A / 255.0;
        double num2 = 1.0 - num;
        int red = (int)Math.Round((double)(int)c1.R * num + (double)(int)c2.R * num2);
        int green = (int)Math.Round((double)(int)c1.G * num + (double)(int)c2.G * num2);
        int blue = (int)Math.Round((double)(int)c1.B * num + (double)(int)c2.B * num2);
        return System.Drawing.Color.FromArgb(255, red, green, blue);
    }
}
