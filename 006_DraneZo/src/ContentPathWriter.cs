/*
 * Writes glyph definitions as text lines to an output stream, responding to the hooks it overrides
 * from GlyphRenderer2. Fixed text comes from StringDecoder2 and is joined with bounds, scale,
 * names and per-code values taken from the base class. DrawGlyph turns a GDI+ GraphicsPath into
 * move, line, quadratic, cubic and close commands through a PathCommandWriter built on the same
 * writer. It uses lastPointType and lastPoint to drop a zero-length line that directly follows a
 * move. EndRender writes the closing text and is the only method here that flushes the writer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class ContentPathWriter : GlyphRenderer2
{
    protected internal StreamTextWriter writer;
    private PathCommandWriter pathWriter;
    protected int precision = 9;
    private bool pathClosed = false;
    /// <summary>
    /// Point type of the last command emitted for the current glyph. -1 means nothing has been
    /// emitted yet, and 129 (CloseSubpath + Line) marks a closed subpath.
    /// </summary>
    protected int lastPointType = -1;
    /// <summary>
    /// End point of the last emitted command. The next Line point is compared against it to skip a
    /// zero-length line right after a move.
    /// </summary>
    protected PointF lastPoint = new PointF(0, 0);
    public ContentPathWriter(Stream output)
    {
        writer = new StreamTextWriter(output);
        // The path writer is given the same writer object, not the raw stream.
        pathWriter = new PathCommandWriter(writer, false, true);
    }

    protected internal override void DrawGlyph(string name, GraphicsPath path, CodeRange imageInfo)
    {
        writer.WriteLine(StringDecoder2.DecodeString(1580668596) + name);
        writer.WriteLine(StringDecoder2.DecodeString(1580667215));

        PathData pathData = path.PathData;
        // State is reset for each glyph so the zero-length-line check never compares against the
        // previous glyph's final point.
        ResetPathState();
        // WritePathPoint returns the index after the points it consumed (1, 2 or 3), so the loop
        // advances by whole segments. For example, a cubic starting at i reads points i, i+1 and
        // i+2, and the loop continues at i+3.
        for (int i = 0; i < pathData.Types.Length;)
            i = WritePathPoint(pathWriter, pathData, pathData.Types[i], i);
        writer.WriteLine(StringDecoder2.DecodeString(1580674877));
        writer.WriteLine(StringDecoder2.DecodeString(1580667201));
        writer.WriteNewLine();
    }

    /// <summary>
    /// Emits one segment starting at index i and returns the next index. type is the raw byte from
    /// Types[i]. Flagged values fall to the default branch, which strips the flags and recurses on
    /// the same index.
    /// </summary>
    private int WritePathPoint(PathCommandWriter stream, PathData path, int type, int i)
    {
        switch (type)
        {
            case (int)PathPointType.Start:
                stream.MoveTo(path.Points[i].X, path.Points[i].Y);
                lastPointType = type;
                lastPoint = path.Points[i];
                i++;
                break;
            case (int)PathPointType.Line:
                // A line is skipped only when the previous command was a Start (0) at the same
                // point. For example, MoveTo(5,5) followed by Line(5,5) emits nothing, but i still
                // advances.
                if (lastPointType != 0 || path.Points[i] != lastPoint)
                {
                    stream.LineTo(path.Points[i].X, path.Points[i].Y);
                    lastPointType = type;
                    lastPoint = path.Points[i];
                }
                i++;
                break;
            // Type 2 is read as a quadratic: point i is the control point and point i+1 the end
            // point, so two points are consumed.
            case 2:
                stream.QuadTo(path.Points[i].X,
                              path.Points[i].Y,
                              path.Points[i + 1].X,
                              path.Points[i + 1].Y);
                lastPointType = type;
                lastPoint = path.Points[i + 1];
                i += 2;
                break;
            // A cubic uses points i and i+1 as controls and i+2 as the end. Only the third point's
            // type byte is checked for the close flag, because the switch saw only Types[i].
            case (int)PathPointType.Bezier3:
                stream.CubicTo(path.Points[i].X,
                               path.Points[i].Y,
                               path.Points[i + 1].X,
                               path.Points[i + 1].Y,
                               path.Points[i + 2].X,
                               path.Points[i + 2].Y);
                lastPointType = type;
                lastPoint = path.Points[i + 2];
                if ((path.Types[i + 2] & (byte)PathPointType.CloseSubpath) != 0)
                {
                    stream.ClosePath();
                    // After a close, lastPointType becomes 129, which is never 0. The next Line is
                    // therefore always emitted, even if it repeats lastPoint.
                    lastPointType = (int)PathPointType.CloseSubpath + (int)PathPointType.Line;
                    pathClosed = true;
                }
                i += 3;
                break;
            default:
            {
                // 0x80 (CloseSubpath) is removed first, then 0x20 (PathMarker) if the remainder
                // exceeds it. For example, 0xA1 becomes 0x21 and then 1, so a LineTo is written
                // followed by ClosePath. Values below 0x80 other than 0 to 3, such as 0x21 without
                // the close flag, throw InvalidDataException.
                if (type >= (int)PathPointType.CloseSubpath)
                {
                    type -= (int)PathPointType.CloseSubpath;

                    if (type > (int)PathPointType.PathMarker)
                        type -= (int)PathPointType.PathMarker;
                    i = WritePathPoint(stream, path, type, i);
                    stream.ClosePath();
                    lastPointType = (int)PathPointType.CloseSubpath + (int)PathPointType.Line;
                    pathClosed = true;
                }
                else
                {
                    throw new InvalidDataException(StringDecoder2.DecodeString(1580667223));
                }
                break;
            }
        }
        return i;
    }

    private void ResetPathState()
    {
        pathClosed = false;
        lastPointType = -1;
        lastPoint = new PointF();
    }

    /// <summary>
    /// Writes a count line using GetValidCount() + 1 and a line with the scale truncated to int. It
    /// then writes one line for each code 1..255 with a non-null GetString(i), pairing that string
    /// with dashPattern[i]. Code 0 is never written. dashPattern must be indexable up to the
    /// highest such code, so it needs 256 entries when code 255 is present.
    /// </summary>
    protected internal override void SetWidths(double[] dashPattern)
    {
        writer.WriteLine(StringDecoder2.DecodeString(1580667144) +
            (GetValidCount() + 1).ToString() + StringDecoder2.DecodeString(1580667163));
        writer.WriteLine(StringDecoder2.DecodeString(1580667179));
        writer.WriteLine(StringDecoder2.DecodeString(1580667185) +
            ((int)GetScale()).ToString() + StringDecoder2.DecodeString(1580668241));
        for (int i = 1; i < 256; i++)
        {
            if (GetString(i) != null)
                writer.WriteLine(StringDecoder2.DecodeString(1580667331) +
                    GetString(i) +
                    StringDecoder2.DecodeString(1580706615) + FormatNumber(dashPattern[i]) +
                    StringDecoder2.DecodeString(1580668241));
        }
        writer.WriteLine(StringDecoder2.DecodeString(1580667349));
    }

    /// <summary>
    /// After two fixed lines, writes one line for each code 1..255 for which NameForCode returns a
    /// name, pairing the decimal code with that name. Codes without a name are skipped.
    /// </summary>
    protected internal override void LoadFormat(IStringFormatter2 patternWriter)
    {
        writer.WriteLine(StringDecoder2.DecodeString(1580667374));
        writer.WriteLine(StringDecoder2.DecodeString(1580667279));

        for (int i = 1; i < 256; i++)
        {
            string pattern = patternWriter.NameForCode(i);
            if (pattern != null)
                writer.WriteLine(StringDecoder2.DecodeString(1580667326) + i.ToString() +
                    StringDecoder2.DecodeString(1580666952) + pattern +
                    StringDecoder2.DecodeString(1580666947));
        }
    }

    protected internal override void ResetState()
    {
        WritePatternColor();
        // The four values are written as left, bottom (Y + Height), right and top (Y), each
        // truncated toward zero by the int casts. For example, X=10.7, Y=-20.4, W=500, H=700 gives
        // 10 679 510 -20.
        RectangleF bbox = GetBounds();
        float bx = bbox.X;
        float by = bbox.Y + bbox.Height;
        float bw = bbox.X + bbox.Width;
        float bh = bbox.Y;
        string space = StringDecoder2.DecodeString(1580706615);
        writer.WriteLine(StringDecoder2.DecodeString(1580666964));
        writer.WriteLine(StringDecoder2.DecodeString(1580666977));
        // The first two numbers are always 0.001, and the third is the truncated Y times -0.001.
        // With Y=-20.4 that is -20 * -0.001 = 0.02.
        writer.WriteLine(StringDecoder2.DecodeString(1580666895) + FormatNumber(0.001f) +
            StringDecoder2.DecodeString(1580666907) + FormatNumber(0.001f) +
            StringDecoder2.DecodeString(1580666927) + FormatNumber((int)bbox.Y * -0.001f) +
            StringDecoder2.DecodeString(1580666913));
        writer.WriteLine(StringDecoder2.DecodeString(1580668299) + ((int)bx).ToString() + space +
            ((int)by).ToString() + space + ((int)bw).ToString() + space + ((int)bh).ToString() +
            StringDecoder2.DecodeString(1580668309));
    }

    /// <summary>
    /// Writes GetName() twice, each time after a different decoded prefix.
    /// </summary>
    private void WritePatternColor()
    {
        writer.WriteLine(StringDecoder2.DecodeString(1580668328) + GetName());
        writer.WriteLine(StringDecoder2.DecodeString(1580668340) + GetName());
    }

    private void WriteFinalMarker()
    {
        writer.WriteLine(StringDecoder2.DecodeString(1580667987));
    }

    /// <summary>
    /// Initialization hook; all of its output comes from WriteDocumentBody.
    /// </summary>
    protected internal override void OnInitialized()
    {
        WriteDocumentBody();
    }

    protected internal void WriteDocumentBody()
    {
        // Uses the same bounds ordering as ResetState (left, bottom, right, top). Unlike
        // SetWidths, GetScale() is written here without an int cast, and the truncated bbox.Y gets
        // a line of its own.
        RectangleF bbox = GetBounds();
        float bx = bbox.X;
        float by = bbox.Y + bbox.Height;
        float bw = bbox.X + bbox.Width;
        float bh = bbox.Y;
        string space = StringDecoder2.DecodeString(1580706615);

        writer.WriteLine(StringDecoder2.DecodeString(1580666938));
        writer.WriteLine(StringDecoder2.DecodeString(1580667079));
        writer.WriteLine(StringDecoder2.DecodeString(1580667098) + ((int)bbox.Y).ToString() +
            StringDecoder2.DecodeString(1580667118));
        writer.WriteLine(StringDecoder2.DecodeString(1580667129));
        writer.WriteLine(StringDecoder2.DecodeString(1580667025) + GetScale().ToString() +
            StringDecoder2.DecodeString(1580667724));
        writer.WriteLine(StringDecoder2.DecodeString(1580667741));
        writer.WriteLine(StringDecoder2.DecodeString(1580667734) + ((int)bx).ToString() + space +
            ((int)by).ToString() + space + ((int)bw).ToString() + space + ((int)bh).ToString());

        writer.WriteLine(StringDecoder2.DecodeString(1580667752));
        writer.WriteLine(StringDecoder2.DecodeString(1580667760));
        writer.WriteLine(StringDecoder2.DecodeString(1580667666));
        writer.WriteLine(StringDecoder2.DecodeString(1580667700));
        writer.WriteLine(StringDecoder2.DecodeString(1580667870));
        writer.WriteLine(StringDecoder2.DecodeString(1580667885));
        writer.WriteLine(StringDecoder2.DecodeString(1580667903));
        writer.WriteLine(StringDecoder2.DecodeString(1580667888));
        writer.WriteNewLine();
        writer.WriteLine(StringDecoder2.DecodeString(1580667805));
        writer.WriteLine(StringDecoder2.DecodeString(1580667823));
        writer.WriteLine(StringDecoder2.DecodeString(1580667462));
        writer.WriteLine(StringDecoder2.DecodeString(1580667519));
    }

    /// <summary>
    /// Uses the same GetValidCount() + 1 count and the same trailing text as the first line of
    /// SetWidths.
    /// </summary>
    protected internal override void BeginRender()
    {
        writer.WriteLine(StringDecoder2.DecodeString(1580667403) +
            (GetValidCount() + 1).ToString() + StringDecoder2.DecodeString(1580667163));
        writer.WriteLine(StringDecoder2.DecodeString(1580667412));
        writer.WriteLine(StringDecoder2.DecodeString(1580667453));
    }

    /// <summary>
    /// Ends a glyph with an indented line followed by a plain line. The indented text is the same
    /// decoded string that SetWidths writes last.
    /// </summary>
    protected internal override void FinishGlyph()
    {
        writer.WriteIndented(StringDecoder2.DecodeString(1580667349));
        writer.WriteLine(StringDecoder2.DecodeString(1580667625));
    }

    /// <summary>
    /// Writes the closing lines, including one with GetName(), then the final marker. Flushing the
    /// writer is the last step.
    /// </summary>
    protected internal override void EndRender()
    {
        writer.WriteIndented(StringDecoder2.DecodeString(1580667534));
        writer.WriteLine(StringDecoder2.DecodeString(1580667547));
        writer.WriteIndented(StringDecoder2.DecodeString(1580667349));

        writer.WriteLine(StringDecoder2.DecodeString(1580670285));
        writer.WriteLine(StringDecoder2.DecodeString(1580668596) + GetName() +
            StringDecoder2.DecodeString(1580670313));
        WriteFinalMarker();
        writer.Flush();
    }
}
