/*
 * Writes text lines to a stream, built from StringTable5 entries, truncated bounds, per-code
 * entries for codes 1 to 255, and glyph outlines read from GraphicsPath point data. All output
 * goes through one ContentWriter3 created over the stream. The PathCoordinateWriter shares that
 * writer, so path coordinates appear in call order between the lines written directly. Each
 * overridden renderer hook appends one section, and FinishGlyphs ends with the trailer and a
 * flush. Per-glyph path state is kept in lastType and lastPoint and is reset at the start of every
 * AddGlyph.
 */
using System.IO;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing;
internal sealed class PathStreamWriter : GlyphPathRenderer
{

    // Fields
    protected internal ContentWriter3 writer;
    /// <summary>
    /// Built over the same writer as the direct line writes, so the coordinates it emits interleave
    /// with them.
    /// </summary>
    private PathCoordinateWriter coordinateWriter;
    private bool isClosed = false;
    /// <summary>
    /// lastPoint and lastType describe the last point written. The Line case reads them to drop a
    /// line that repeats the Start point it directly follows. After a close, lastType is 129, which
    /// never equals Start.
    /// </summary>
    protected System.Drawing.PointF lastPoint;
    protected int pathMode = 9;
    protected int lastType = -1;

    // Methods
    public PathStreamWriter(Stream stream)
    {
        writer = new ContentWriter3(stream);
        coordinateWriter = new PathCoordinateWriter(writer, false, true);
    }

    protected internal override void AddGlyph(string name, System.Drawing.Drawing2D.GraphicsPath gp, GlyphInfo re)
    {
        // The first line has the glyph name appended to a table string; the second line is fixed.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712062) + name);
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712055));
        System.Drawing.Drawing2D.PathData points = gp.PathData;
        // Clears the state left by the previous glyph, so its last point cannot suppress the first
        // line of this one.
        ResetPathState();
        // The loop never increments i itself. WritePathPoint returns the index after the one, two
        // or three points it used, so i always moves by a whole segment.
        for (int i = 0; i < points.Types.Length; )
        {
            // The type of a segment's first point picks the case. For a Bezier3 segment, the close
            // flag is read later from its third point.
            int t = points.Types[i];
            i = WritePathPoint(coordinateWriter, points, t, i);
        }
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844722672));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712033));
        writer.b956yzzBe5ISD0hjzTP8rl();
    }

    /// <summary>
    /// Writes the segment starting at pointi and returns the index of the next unread point.
    /// Example: types 0, 1, 129 for points A, B, C give a start at A, a line to B, then a line to C
    /// followed by a close. The returned indexes are 1, 2 and 3.
    /// </summary>
    private int WritePathPoint(PathCoordinateWriter pseudoWriter, System.Drawing.Drawing2D.PathData pointInfo, int t, int pointi)
    {
        switch (t)
        {
            case (int)PathPointType.Start:
                pseudoWriter.__ndbde4f62aadf69d7542208ca(pointInfo.Points[pointi].X, pointInfo.Points[pointi].Y);
                lastType = t;
                lastPoint = pointInfo.Points[pointi];
                pointi++;
                break;
            case (int)PathPointType.Line:
                // A line is skipped only when it directly follows a Start and lands on the same
                // point, which avoids a zero-length segment. The index still advances by one
                // either way.
                if (lastType != (int)PathPointType.Start
                    || !(pointInfo.Points[pointi] == lastPoint))
                {
                    pseudoWriter.__na282ffc91332d8b33a9f052b(pointInfo.Points[pointi].X, pointInfo.Points[pointi].Y);
                    lastType = t;
                    lastPoint = pointInfo.Points[pointi];
                }

                pointi++;
                break;
            // Type value 2 uses two points, passes both coordinate pairs, and leaves lastPoint at
            // the second one.
            case 2:
                pseudoWriter.__n641d7a0ca81d3deb5fa8e8ff(
                    pointInfo.Points[pointi].X, pointInfo.Points[pointi].Y,
                    pointInfo.Points[pointi + 1].X, pointInfo.Points[pointi + 1].Y);

                lastType = t;
                lastPoint = pointInfo.Points[pointi + 1];

                pointi += 2;
                break;
            // Bezier3 uses three points: two control points and an end point, which becomes
            // lastPoint.
            case (int)PathPointType.Bezier3:
                pseudoWriter.__nd0810ef7963aec7f1c80989e(
                    pointInfo.Points[pointi].X, pointInfo.Points[pointi].Y,
                    pointInfo.Points[pointi + 1].X, pointInfo.Points[pointi + 1].Y,
                    pointInfo.Points[pointi + 2].X, pointInfo.Points[pointi + 2].Y);

                lastType = t;
                lastPoint = pointInfo.Points[pointi + 2];

                // A cubic's close flag sits on its last point, so Types[pointi + 2] is checked.
                // When the flag is set, the close call follows the curve and lastType becomes 129.
                if (pointInfo.Types[pointi + 2] >= (int)PathPointType.CloseSubpath)
                {
                    pseudoWriter.__n77698b57158bc0d5e2b68cea();
                    lastType = 129;
                    isClosed = true;
                }
                pointi += 3;
                break;
            default:
                // parameter = 128 := closed
                if (t >= 128)
                {
                    // Removes 128, and then 32 when the rest exceeds 32, and recurses on what
                    // remains, so the segment is written first and closed afterwards. Example: 161
                    // minus 128 is 33, minus 32 is 1, so a line is written and then closed.
                    t -= 128;
                    // remove flags part
                    if (t > 32)
                    {
                        t -= 32;
                    }

                    pointi = WritePathPoint(pseudoWriter, pointInfo, t, pointi);
                    pseudoWriter.__n77698b57158bc0d5e2b68cea();
                    lastType = 129;
                    isClosed = true;
                }
                else
                {
                    // Any other value below 128 that is not 0 to 3, such as 16 or 33, throws
                    // InvalidDataException.
                    throw new InvalidDataException(StringTable5.Lookup(-844712031));
                }
                break;
        }

        return pointi;
    }

    /// <summary>
    /// A new PointF is (0, 0), and -1 matches no point type, so the first Line of a glyph is always
    /// written.
    /// </summary>
    private void ResetPathState()
    {
        isClosed = false;
        lastType = -1;
        lastPoint = new PointF();
    }

    protected internal override void SetWidths(double[] miter)
    {
        // first is one more than the value from __nfa8ace004eaaba4808258a07, and it is written
        // between two table strings in the opening line.
        int first = __nfa8ace004eaaba4808258a07() + 1;
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713898) + first.ToString() + StringTable5.Lookup(-844713883));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713867));

        // The count is truncated to int here. WritePreamble writes the same value without a cast.
        int count = (int)__n32e1acde16e7523fb500661b();
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713969) + count.ToString() + StringTable5.Lookup(-844715089));

        // Codes run from 1 to 255, so code 0 is never written. Only codes that have a non-null
        // name produce an entry, and only those indexes of miter are read, so miter must reach the
        // highest such code.
        for (int i = 1; i < 256; i++)
        {
            if (__ncbd17ed701ccf766fdfe4da7(i) != null)
            {
                writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713955) + __ncbd17ed701ccf766fdfe4da7(i) + StringTable5.Lookup(-844756260) + GlyphPathRenderer.FormatNumber(miter[i]) + StringTable5.Lookup(-844715089));
            }
        }

        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713949));
    }

    protected internal override void BindCharMap(IValueFormatter enc)
    {
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713944));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713783));

        // Uses the same range as SetWidths. A code whose enc lookup returns null writes nothing,
        // so gaps in the encoding leave no line.
        for (int i = 1; i < 256; i++)
        {
            string glyph = enc.__n487f7410cdcd3a7db89440b4(i);
            if (glyph != null)
            {
                writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713736) + i.ToString() + StringTable5.Lookup(-844713834) + glyph + StringTable5.Lookup(-844713827));
            }
        }
    }

    protected internal override void LoadGlyphs()
    {
        // The source name is written twice, under different prefixes, before the bounds lines.
        WriteHeader();
        float left, bottom, right, top;
        // The int casts below truncate toward zero. For X = -10.7 and Width = 20.4, left is -10
        // and right is 9.
        System.Drawing.RectangleF rb = GetBounds();
        left = rb.X; bottom = rb.Y + rb.Height;
        right = rb.X + rb.Width; top = rb.Y;
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713822));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713793));

        // Two 0.001 factors come first. Then the bounds Y is truncated to int and multiplied by
        // -0.001, so Y = -212.7 gives -212 and then about 0.212.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713655) + GlyphPathRenderer.FormatNumber(0.001f) + StringTable5.Lookup(-844713627) + GlyphPathRenderer.FormatNumber(0.001f) + StringTable5.Lookup(-844713623) + GlyphPathRenderer.FormatNumber((int)rb.Y * -0.001f) + StringTable5.Lookup(-844713601));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712747) + ((int)left).ToString() + StringTable5.Lookup(-844756260) + ((int)bottom).ToString()
            + StringTable5.Lookup(-844756260) + ((int)right).ToString() + StringTable5.Lookup(-844756260) + ((int)top).ToString() + StringTable5.Lookup(-844712733));
    }

    private void WriteHeader()
    {
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712714) + GetSourceName());
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712830) + GetSourceName());
    }

    private void WriteTrailer()
    {
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712787));
    }

    protected internal override void OnInitialized()
    {
        WritePreamble();
    }
    /// <summary>
    /// Writes the bounds corners truncated the same way as LoadGlyphs, plus the truncated Y and the
    /// count from __n32e1acde16e7523fb500661b.
    /// </summary>
    protected internal void WritePreamble()
    {
        float left, bottom, right, top;
        System.Drawing.RectangleF rb = GetBounds();
        left = rb.X; bottom = rb.Y + rb.Height;
        right = rb.X + rb.Width; top = rb.Y;
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713724));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713711));

        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713692) + ((int)rb.Y).ToString() + StringTable5.Lookup(-844713688));

        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713529));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713489) + __n32e1acde16e7523fb500661b().ToString() + StringTable5.Lookup(-844713590));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713573));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713568) + ((int)left).ToString() + StringTable5.Lookup(-844756260) + ((int)bottom).ToString()
            + StringTable5.Lookup(-844756260) + ((int)right).ToString() + StringTable5.Lookup(-844756260) + ((int)top).ToString());
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713546));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713394));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713364));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713470));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713448));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713429));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713415));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713266));
        // This is the same writer call that ends each glyph in AddGlyph, placed here between two
        // runs of fixed lines.
        writer.b956yzzBe5ISD0hjzTP8rl();
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713253));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713239));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713328));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713287));
    }

    protected internal override void __ncb58edcd4c698497ba9f3c31()
    {
        // first is computed the same way as in SetWidths and ends with the same suffix string.
        int first = __nfa8ace004eaaba4808258a07() + 1;
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713131) + first.ToString() + StringTable5.Lookup(-844713883));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713118));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713093));
    }

    protected internal override void EndGlyphs()
    {
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844713949));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713161));
    }
    protected internal override void FinishGlyphs()
    {
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844713016));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712987));
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844713949));
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844713077));

        // The closing line repeats the source name that WriteHeader used.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712062) + GetSourceName() + StringTable5.Lookup(-844713033));


        // The trailer is written before Flush, so it goes out together with everything buffered.
        WriteTrailer();

        writer.Flush();
    }
}
