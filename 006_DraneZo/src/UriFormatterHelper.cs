/*
 * Produces text fragments describing an area's shape and stroke. FormatGeometry writes a prefix
 * chosen by context. For Page and Border it appends stroke settings from fpct(), each only when it
 * differs from its default: solid dash, zero offset, flat cap, miter join and miter limit 10.
 * FormatDescriptor dispatches on the area's kind to the rectangle or polygon writers. Numbers are
 * formatted with one lookup format string and GraphicsUtilities.DefaultCulture.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class UriFormatterHelper
{
    public string FormatGeometry(FieldInfo3 area1, ShapeKind context)
    {
        float fA = 0f, fG = 0f;
        StringBuilder sb = new StringBuilder();
        // TypePage adds nothing here and matches neither branch below, so it returns an empty
        // string.
        switch (context)
        {
            case ShapeKind.Page:
                sb.Append(pgg.dzia + area1.fpcr());
                break;
            case ShapeKind.Annotation:
                sb.Append(pgg.dzib + area1.fpcp());
                break;
            case ShapeKind.Border:
                sb.Append(pgg.dzic);
                break;
            case ShapeKind.TypePage:
                break;
        }
        // Page and Border return from inside this block. When fpct() is null, only the prefix and
        // the optional bracket are written.
        if (context == ShapeKind.Page || context == ShapeKind.Border)
        {
            if (area1.fpct() != null) {
                Color2 _sCol = ((ColorSpaceHolder)area1.fpct().GetBrush()).egna();
                // Alpha is written only when the colour's red byte is below 255. A red of 255
                // leaves alpha out whatever its value.
                if (_sCol.GetRedByte() < 255)
                {
                    fA = _sCol.GetAlphaFloat();
                    sb.Append(string.Concat(new object[]{StringTable5.Lookup(-844752565), fA.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)}));
                }

                // Width is written whenever a stroke exists, with no default check.
                fG = area1.fpct().GetWidth();
                sb.Append(string.Concat(new object[]{StringTable5.Lookup(-844752538), fG.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture), StringTable5.Lookup(-844752525)}));
                if (area1.fpct().GetDashStyle() != DashStyle.Solid)
                {
                    sb.Append(StringTable5.Lookup(-844752518) + cxv.DashPatternToString(area1.fpct().GetDashPattern(), area1.fpct().GetWidth()));
                    // The offset is scaled by the width. For example, offset 0.5 with width 4
                    // writes 2. A zero offset is skipped.
                    if(!(area1.fpct().GetDashOffset().Equals(0f)))
                        sb.Append(StringTable5.Lookup(-844752619) + ((area1.fpct().GetDashOffset() * area1.fpct().GetWidth()).ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)) + StringTable5.Lookup(-844752525));
                }

                if (area1.fpct().GetLineCap() != LineCap.Flat)
                    sb.Append(StringTable5.Lookup(-844752606) + cxv.LineCapName(area1.fpct().GetLineCap()));

                if (area1.fpct().GetLineJoin() != LineJoin.Miter)
                    sb.Append(StringTable5.Lookup(-844752591) + cxv.LineJoinName(area1.fpct().GetLineJoin()));

                // The comparison is an exact float match, so 10.0001 is written but 10 is not.
                if (!area1.fpct().GetMiterLimit().Equals(10f))
                    sb.Append(StringTable5.Lookup(-844752433) + area1.fpct().GetMiterLimit().ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture));
            }

            // A closing ']' is added only when the built text contains the lookup marker.
            if (sb.ToString().Contains(StringTable5.Lookup(-844752421)))
                sb.Append(']');
            return sb.ToString(); 
        }
        else if (context == ShapeKind.Annotation)
        {
            // Annotation always closes its bracket, then adds one of two lookups depending on
            // whether fpcx() is Alignment2.None.
            sb.Append(']');
            AppendMarkedContent(area1.fpcx(), sb);
        }
        return sb.ToString(); 
    }

    public string FormatDescriptor(FieldInfo3 area1, bool isImageMode)
    {
        StringBuilder sb = new StringBuilder();
        // Kinds other than Polygon and Rectangle return an empty string.
        switch (area1.fpdd())
        {
            case qfn.Polygon: {
                AppendPolygon(area1, isImageMode, sb);
                break;
            }
            case qfn.Rectangle: {
                AppendRectangle(area1, isImageMode, sb);
                break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Writes the four corners fpdf, fpdh, fpdj and fpdl in that order, each as ggjk then ggjl with
    /// a separator between. The leading lookup is written only outside image mode.
    /// </summary>
    static void AppendRectangle(FieldInfo3 areaRectangle, bool isImageMode, StringBuilder sb)
    {
        if (!isImageMode)
            sb.Append(StringTable5.Lookup(-844752413));

        sb.Append('(').Append(areaRectangle.fpdf().ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-844752408)).Append(areaRectangle.fpdf().ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture))
                  .Append(StringTable5.Lookup(-844752387)).Append(areaRectangle.fpdh().ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-844752408)).Append(areaRectangle.fpdh().ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture))
                  .Append(StringTable5.Lookup(-844752491)).Append(areaRectangle.fpdj().ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-844752408)).Append(areaRectangle.fpdj().ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture))
                  .Append(StringTable5.Lookup(-844752475)).Append(areaRectangle.fpdl().ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-844752408)).Append(areaRectangle.fpdl().ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture))
                  .Append(StringTable5.Lookup(-844752458));
    }

    static void AppendPolygon(FieldInfo3 area1, bool isImageMode, StringBuilder sb)
    {
        IList<PointCoord> points = area1.fpdb();
        if (isImageMode)
            AppendImagePolyline(points, sb);
        else
            AppendPolyline(points, sb);
    }

    /// <summary>
    /// Each point gets its own prefixed entry, with newlines between entries but not after the
    /// last. Three points give three entries and two newlines.
    /// </summary>
    static void AppendPolyline(IList<PointCoord> points, StringBuilder sb)
    {
        for (int i = 0; i < points.Count; i++)
        {
            sb.Append(StringTable5.Lookup(-844752413));

            sb.Append(StringTable5.Lookup(-844758401) + points[i].ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture) + StringTable5.Lookup(-844752408) + points[i].ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture) + StringTable5.Lookup(-844752458));

            if (i < points.Count - 1)
            {
                sb.Append(Environment.NewLine);
            }
        }
    }

    /// <summary>
    /// The prefix works as a separator before every point but the first, with no newlines. Three
    /// points give two separators, and an empty list gives nothing.
    /// </summary>
    static void AppendImagePolyline(IList<PointCoord> points, StringBuilder sb)
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (i > 0)
            {
                sb.Append(StringTable5.Lookup(-844752413));
            }

            sb.Append(StringTable5.Lookup(-844758401) + points[i].ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture) + StringTable5.Lookup(-844752408) + points[i].ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture) + StringTable5.Lookup(-844752458));
        }
    }

    static void AppendMarkedContent(Alignment2 _mode, StringBuilder _sb)
    {
        _sb.Append(_mode == Alignment2.None ? StringTable5.Lookup(-844752297) : StringTable5.Lookup(-844752452));
    }
}
