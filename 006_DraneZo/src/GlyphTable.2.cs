/*
 * Reads TrueType-style glyph outlines from a font stream and turns them into GDI+ GraphicsPath
 * objects. Perform sizes a per-glyph cache from a header table's glyph count and takes glyph start
 * offsets from another table, both found through FindOperation, so it must run before GetGlyph.
 * GetGlyph loads each glyph at most once: it seeks the shared writer to the glyph's offset, reads
 * the contour count to choose SimpleGlyph or CompositeGlyph, lets that glyph parse itself and
 * restores the reader position. Simple glyphs build their outline lazily from decoded points;
 * composite glyphs assemble theirs during Load from transformed copies of other glyphs' outlines.
 */
#nullable enable
using System.Drawing.Drawing2D;
using System.Drawing;

internal sealed class GlyphTable : GlyphTableBase
{
    /// <summary>
    /// Cache indexed by glyph id; a null entry has not been loaded yet.
    /// </summary>
    public GlyphBase[] glyphs;
    /// <summary>
    /// Start offset of each glyph's data; equal neighbouring offsets mark a glyph with no data.
    /// </summary>
    private long[] offsets;

    public override string Describe()
    {
        return StringTable5.Lookup(-844871438);
    }

    public override void Perform()
    {
        glyphs = new GlyphBase[((FontHeader4)FindOperation(StringTable5.Lookup(-844871623))).glyphCount];
        offsets = ((FontWeightTable)FindOperation(StringTable5.Lookup(-844871545))).glyphOffsets;
    }

    public GlyphBase GetGlyph(int cid)
    {
        if (glyphs[cid] != null)
        {
            return glyphs[cid];
        }

        // Zero-length data, e.g. offsets[5] and offsets[6] both 1200, yields a SimpleGlyph with no
        // contours and empty arrays, cached without touching the reader; its bounds stay 0 and its
        // outline is an empty path.
        if (cid + 1 < offsets.Length && offsets[cid] == offsets[cid + 1])
        {
            SimpleGlyph empty = new SimpleGlyph(this, 0);
            empty.instructions = new int[0];
            empty.flags = new int[0];
            empty.xCoords = new int[0];
            empty.yCoords = new int[0];
            empty.onCurve = new bool[0];
            return glyphs[cid] = empty;
        }

        // Saving and restoring the position matters because a composite's Load calls back into
        // GetGlyph for its components mid-read; without PopPosition the composite would resume
        // parsing inside the component's data.
        writer.PushPosition();
        writer.SetPosition(offsets[cid]);
        // A non-negative value is the contour count of an outline glyph; a negative one marks a
        // glyph built from other glyphs.
        int count = writer.ReadShort();
        if (count >= 0)
        {
            // path
            glyphs[cid] = new SimpleGlyph(this, count);
        }
        else
        {
            // link
            glyphs[cid] = new CompositeGlyph(this);
        }
        // The entry is stored before Load runs, so a lookup of the same id during loading returns
        // this partly loaded object instead of recursing again.
        glyphs[cid].Load();
        writer.PopPosition();
        return glyphs[cid];
    }

    public override string ToString()
    {
        string ret = base.ToString();
        // Glyphs never loaded contribute only their index and separators, since the
        // null-conditional gives null there.
        for (int c = 0; c < glyphs.Length; c++)
        {
            ret += StringTable5.Lookup(-845038452) + c.ToString() + StringTable5.Lookup(-845016053) + glyphs[c]?.ToString();
        }
        return ret;
    }

    /// <summary>
    /// Glyph built from other glyphs: each component record names a glyph id, two offsets and an
    /// optional scale or 2x2 matrix, and the component's outline is copied, transformed and
    /// appended to this glyph's path.
    /// </summary>
    internal sealed class CompositeGlyph : GlyphBase
    {
        private readonly GlyphTable table;

        /// <summary>
        /// Null until Load runs; GetGlyph always calls Load before returning the glyph.
        /// </summary>
        internal GraphicsPath? outline;

        /// <summary>
        /// Number of component records read by the last Load.
        /// </summary>
        internal int linkCount;

        public CompositeGlyph(GlyphTable cs)
            : base(cs)
        {
            table = cs;
        }

        public override string GlyphType()
        {
            return StringTable5.Lookup(-845040867);
        }

        public override GraphicsPath Outline()
        {
            return outline!;
        }

        public override void Load()
        {
            int x, y;
            base.Load();
            outline = new GraphicsPath();
            linkCount = 0;
            int linkCode;
            Matrix linkMatrix;
            bool oneMore;
            // Bit 5 is read at the top of each record and decides whether another follows, so at
            // least one record is always processed.
            do
            {
                linkCount = linkCount + 1;
                table.writer.MarkPosition();
                oneMore = table.writer.IsFlagSet(5);
                linkCode = table.writer.ReadUShort();
                // Bit 0 selects 16-bit offsets; otherwise each offset is one signed byte.
                if (table.writer.IsFlagSet(0))
                {
                    x = table.writer.ReadShort();
                    y = table.writer.ReadShort();
                }
                else
                {
                    x = table.writer.ReadSByte();
                    y = table.writer.ReadSByte();
                }
                linkMatrix = new Matrix();
                // The offsets become a translation only when bit 1 is set; otherwise they are read
                // and not applied, and a message goes to standard error.
                if (table.writer.IsFlagSet(1))
                {
                    linkMatrix.Translate(x, y);
                }
                else
                {
                    System.Console.Error.WriteLine(StringTable5.Lookup(-845040841));
                }
                // GDI+ Matrix operations prepend by default, so a scale or matrix set here acts on
                // points before the translation: point (100, 0) with scale 0.5 and offset (10, 20)
                // ends at (60, 20).
                if (table.writer.IsFlagSet(3))
                {
                    // F2Dot14 is a signed fixed-point value with 14 fraction bits.
                    double f = table.writer.ReadF2Dot14();
                    linkMatrix.Scale((float)f, (float)f);
                }
                else if (table.writer.IsFlagSet(6))
                {
                    double fx = table.writer.ReadF2Dot14();
                    double fy = table.writer.ReadF2Dot14();
                    linkMatrix.Scale((float)fx, (float)fy);
                }
                else if (table.writer.IsFlagSet(7))
                {
                    System.Console.Error.WriteLine(StringTable5.Lookup(-845040670));
                    double a = table.writer.ReadF2Dot14();
                    double b = table.writer.ReadF2Dot14();
                    double c = table.writer.ReadF2Dot14();
                    double d = table.writer.ReadF2Dot14();
                    using (Matrix m = new Matrix((float)a, (float)b, (float)c, (float)d, 0, 0))
                    {
                        linkMatrix.Multiply(m);
                    }
                }
                // The path is cloned because Outline returns the component's cached path;
                // transforming it in place would alter that glyph for every later use.
                GraphicsPath p = (GraphicsPath)table.GetGlyph(linkCode).Outline().Clone();
                p.Transform(linkMatrix);
                outline.AddPath(p, false);
                // Releases the per-record GDI+ objects before the next record is read.
                p.Dispose();
                linkMatrix.Dispose();
            }
            while (oneMore);
        }

        public override string ToString()
        {
            return base.ToString() + StringTable5.Lookup(-844758424) + linkCount + StringTable5.Lookup(-845040744);
        }
    }

    /// <summary>
    /// Shared part of both glyph kinds: the bounding box that opens every glyph record, plus the
    /// abstract type name and outline.
    /// </summary>
    internal abstract class GlyphBase
    {
        private readonly GlyphTable owner;

        public int xMin;

        public int yMin;

        public int xMax;

        public int yMax;

        public abstract string GlyphType();

        public abstract GraphicsPath Outline();

        public GlyphBase(GlyphTable cs)
        {
            owner = cs;
        }

        /// <summary>
        /// Reads the bounds in the order xMin, yMin, xMax, yMax; subclasses call this first so
        /// their own fields are read from the right position.
        /// </summary>
        public virtual void Load()
        {
            xMin = owner.writer.ReadShortValue();
            yMin = owner.writer.ReadShortValue();
            xMax = owner.writer.ReadShortValue();
            yMax = owner.writer.ReadShortValue();
        }

        /// <summary>
        /// Width and height are differences of the bounds, e.g. xMin -10 and xMax 40 give width 50.
        /// </summary>
        public virtual Rectangle Bounds()
        {
            return new Rectangle(xMin, yMin, xMax - xMin, yMax - yMin);
        }

        public override string ToString()
        {
            return StringTable5.Lookup(-844752421) + GlyphType() + StringTable5.Lookup(-845040714) + xMin + StringTable5.Lookup(-844753871) + yMin + StringTable5.Lookup(-845040708) + xMax + StringTable5.Lookup(-844753871) + yMax + StringTable5.Lookup(-844758521);
        }

        public virtual string ToDebugString()
        {
            return ToString();
        }
    }

    /// <summary>
    /// Glyph drawn from its own contours: Load decodes contour end indices, instructions, per-point
    /// flags and delta-coded coordinates, and Outline converts those points into a cached
    /// GraphicsPath.
    /// </summary>
    internal sealed class SimpleGlyph : GlyphBase
    {
        private readonly GlyphTable table;

        public int contourCount;

        /// <summary>
        /// Index of the last point of each contour; the final entry plus one is the point count.
        /// </summary>
        public int[] contourEnds;

        /// <summary>
        /// Raw instruction bytes; kept for ToDebugString and not used when building the outline.
        /// </summary>
        public int[] instructions;

        /// <summary>
        /// Per-point flags with repeats already expanded.
        /// </summary>
        public int[] flags;

        public int[] xCoords;

        public int[] yCoords;

        /// <summary>
        /// From flag bit 0: true for a point on the curve, false for a control point.
        /// </summary>
        public bool[] onCurve;

        /// <summary>
        /// Built on the first Outline call and returned unchanged afterwards.
        /// </summary>
        public GraphicsPath? outline;

        public SimpleGlyph(GlyphTable cs, int count)
            : base(cs)
        {
            table = cs;
            contourCount = count;
            contourEnds = new int[count];
        }

        public override string GlyphType()
        {
            return StringTable5.Lookup(-845038526);
        }

        public override void Load()
        {
            int i, countSum, pointsCount;
            base.Load();
            for (i = 0; i < contourEnds.Length; i++)
            {
                contourEnds[i] = table.writer.ReadUShort();
            }

            instructions = new int[table.writer.ReadUShort()];
            for (i = 0; i < instructions.Length; i++)
            {
                instructions[i] = table.writer.ReadByteValue();
            }

            // E.g. contourEnds [3, 7] covers points 0..3 and 4..7, so 8 points; no contours means
            // no points.
            pointsCount = contourEnds.Length > 0 ? contourEnds[contourEnds.Length - 1] + 1 : 0;
            flags = new int[pointsCount];
            xCoords = new int[pointsCount];
            yCoords = new int[pointsCount];
            onCurve = new bool[pointsCount];
            int n = 0;
            int repeatCount = 0;
            // Flag bit 3 means the next byte counts how many further points reuse this flag, e.g.
            // a flag with bit 3 followed by the byte 2 gives three points with the same flags from
            // two bytes.
            for (i = 0; i < pointsCount; i++)
            {
                if (n > 0)
                {
                    flags[i] = repeatCount;
                    n = n - 1;
                }
                else
                {
                    flags[i] = table.writer.ReadByteValue();
                    if (BinaryReaderBase.TestBit(flags[i], 3))
                    {
                        n = table.writer.ReadByteValue();
                        repeatCount = flags[i];
                    }
                }
                BinaryReaderBase.CheckFlag(flags[i], 6, StringTable5.Lookup(-845038497));
                BinaryReaderBase.CheckFlag(flags[i], 7, StringTable5.Lookup(-845038497));
                onCurve[i] = BinaryReaderBase.TestBit(flags[i], 0);
            }

            // Coordinates are deltas from the previous point, starting at 0, and all x values are
            // read before any y value.
            countSum = 0;
            for (i = 0; i < pointsCount; i++)
            {
                // Bit 1 means a one-byte delta whose sign comes from bit 4 (set adds, clear
                // subtracts); with bit 1 clear, bit 4 repeats the previous x and reads nothing,
                // else a 16-bit delta follows. E.g. running x 100, bit 1 set, bit 4 clear and byte
                // 10 give 90.
                if (BinaryReaderBase.TestBit(flags[i], 1))
                {
                    // short vector
                    if (BinaryReaderBase.TestBit(flags[i], 4))
                    {
                        xCoords[i] = countSum = countSum + table.writer.ReadByteValue();
                    }
                    else
                    {
                        xCoords[i] = countSum = countSum - table.writer.ReadByteValue();
                    }
                }
                else if (BinaryReaderBase.TestBit(flags[i], 4))
                {
                    xCoords[i] = countSum = countSum;
                }
                else
                {
                    xCoords[i] = countSum = countSum + table.writer.ReadShort();
                }
            }
            countSum = 0;
            for (i = 0; i < pointsCount; i++)
            {
                // Same scheme for y, with bit 2 for a one-byte delta and bit 5 for its sign or for
                // repeating the previous y.
                if (BinaryReaderBase.TestBit(flags[i], 2))
                {
                    // short vector
                    if (BinaryReaderBase.TestBit(flags[i], 5))
                    {
                        yCoords[i] = countSum = countSum + table.writer.ReadByteValue();
                    }
                    else
                    {
                        yCoords[i] = countSum = countSum - table.writer.ReadByteValue();
                    }
                }
                else if (BinaryReaderBase.TestBit(flags[i], 5))
                {
                    yCoords[i] = countSum = countSum;
                }
                else
                {
                    yCoords[i] = countSum = countSum + table.writer.ReadShort();
                }
            }
        }

        public override string ToString()
        {
            string ret = base.ToString() + StringTable5.Lookup(-844758424) + contourCount + StringTable5.Lookup(-845038493);
            for (int i = 0; i < contourCount; i++)
            {
                ret += (i == 0 ? string.Empty : StringTable5.Lookup(-844753871)) + contourEnds[i];
            }
            ret += StringTable5.Lookup(-845038471) + instructions.Length + StringTable5.Lookup(-845038577);
            return ret;
        }

        public override string ToDebugString()
        {
            string ret = ToString() + StringTable5.Lookup(-845038565);
            for (int i = 0; i < instructions.Length; i++)
            {
                ret += instructions[i].ToString(StringTable5.Lookup(-844726322)) + StringTable5.Lookup(-844756260);
            }
            return ret + StringTable5.Lookup(-844751289);
        }

        public override GraphicsPath Outline()
        {
            if (outline != null)
            {
                return outline;
            }
            // Nonzero winding fill, so overlapping contours of the same direction stay filled.
            outline = new GraphicsPath(FillMode.Winding);
            // Each source point emits at most three path points, so three times the point count
            // always suffices; the arrays are trimmed to posIndex at the end.
            PointF[] pts = new PointF[xCoords.Length * 3];
            byte[] types = new byte[xCoords.Length * 3];
            int j = 0;
            int posIndex = 0;
            int i;
            int i2;
            int px = 0, py = 0;
            for (i = 0; i < contourEnds.Length; i++)
            {
                bool first = true;
                // j is not reset per contour: it continues where the previous contour ended, and
                // the branches below may advance it to consume points they use.
                for (; j <= contourEnds[i]; j++)
                {
                    px = xCoords[j];
                    py = yCoords[j];
                    // Each contour starts a new figure at its first point; an off-curve first
                    // point only triggers a message and is still used as the start.
                    if (first)
                    {
                        types[posIndex] = (byte)PathPointType.Start;
                        pts[posIndex] = new PointF(px, py);
                        posIndex++;
                        if (!onCurve[j])
                        {
                            System.Console.Error.WriteLine(StringTable5.Lookup(-845038543));
                        }
                    }
                    else
                    {
                        if (onCurve[j])
                        {
                            types[posIndex] = (byte)PathPointType.Line;
                            pts[posIndex] = new PointF(px, py);
                            posIndex++;
                        }
                        else
                        {
                            // last in the contour points to the first => first in range
                            if (j == contourEnds[i])
                            {
                                if (i > 0)
                                {
                                    i2 = contourEnds[i - 1] + 1;
                                }
                                else
                                {
                                    i2 = 0;
                                }
                            }
                            else
                            {
                                // Pre-increment consumes the next point so the loop does not visit
                                // it again.
                                i2 = ++j;
                            }
                            int x2 = xCoords[i2];
                            int y2 = yCoords[i2];
                            if (onCurve[i2])
                            {
                                // The quadratic from q0 through control p to end e is written as a
                                // cubic with controls q0 + 2/3(p - q0) and e + 2/3(p - e). E.g. q0
                                // (0, 0), p (30, 30), e (60, 0) give (20, 20), (40, 20), (60, 0).
                                PointF q0 = pts[posIndex - 1];
                                types[posIndex] = types[posIndex + 1] = types[posIndex + 2] = (byte)PathPointType.Bezier;
                                pts[posIndex] = new PointF(q0.X + (px - q0.X) * 2f / 3f, q0.Y + (py - q0.Y) * 2f / 3f);
                                pts[posIndex + 1] = new PointF(x2 + (px - x2) * 2f / 3f, y2 + (py - y2) * 2f / 3f);
                                pts[posIndex + 2] = new PointF(x2, y2);
                                posIndex = posIndex + 3;
                            }
                            else
                            {
                                // last in the contour points to the first => first in range
                                if (j == contourEnds[i])
                                {
                                    if (i > 0)
                                    {
                                        i2 = contourEnds[i - 1] + 1;
                                    }
                                    else
                                    {
                                        i2 = 0;
                                    }
                                }
                                else
                                {
                                    i2 = ++j;
                                }
                                int x3 = xCoords[i2];
                                int y3 = yCoords[i2];
                                // With two control points in a row, the current point and the next
                                // are written as the cubic's two controls and the third point as
                                // its end; Bezier3 and Bezier share one GDI+ type value.
                                types[posIndex] = types[posIndex + 1] = types[posIndex + 2] = (byte)PathPointType.Bezier3;
                                pts[posIndex] = new PointF(px, py);
                                pts[posIndex + 1] = new PointF(x2, y2);
                                pts[posIndex + 2] = new PointF(x3, y3);
                                posIndex = posIndex + 3;
                                if (!onCurve[j])
                                {
                                    System.Console.Error.WriteLine(StringTable5.Lookup(-845038362));
                                }
                            }
                        }
                    }
                    first = false;
                }

                // Marks the last emitted point as closing the figure, which joins it back to the
                // contour's start.
                types[posIndex - 1] |= (byte)PathPointType.CloseSubpath;
            }
            // A glyph with no points skips building and returns the empty winding path.
            if (posIndex > 0)
            {
                System.Array.Resize(ref pts, posIndex);
                System.Array.Resize(ref types, posIndex);
                // The arrays form one temporary path whose figures are appended to the cached
                // outline; the temporary is then disposed.
                using (GraphicsPath built = new GraphicsPath(pts, types))
                {
                    outline.AddPath(built, false);
                }
            }
            return outline;
        }
    }
}
