/*
 * Reads TrueType glyph outlines on demand from the reader held in ahus and caches each parsed
 * glyph. Perform must run first: it sizes the glyph cache from a count in one looked-up table and
 * takes per-glyph offsets from the location table. GetGlyph passes a glyph's offset to the reader,
 * reads its contour count, and builds a SimpleGlyph for counts of zero or more or a CompositeGlyph
 * for negative counts. Both read the bounding box through GlyphBase first. A composite pulls each
 * component through GetGlyph, so reading re-enters the same reader while the composite's own
 * record is still being read.
 */
using System;

/// <summary>
/// Represents the class for glyphs reading from TrueType fonts.
/// </summary>
internal sealed class GlyfTable : TimestampedRecord
{
    /// <summary>
    /// Array of TrueType glyphs.
    /// </summary>
    public GlyphBase[] glyphs;
    /// <summary>
    /// Offset for each glyph to its data.
    /// </summary>
    private long[] offsets;

    /// <summary>
    /// Gets the table name.
    /// </summary>
    public override string __ne961bedff80318a39f56d429() => StringDecoder2.GetString(1580594183);

    /// <summary>
    /// Allocates the glyph array and takes the glyph offsets from the location table.
    /// </summary>
    public override void Perform()
    {
        // GetGlyph and ToString dereference both arrays, so they fail until this has run. The
        // glyph array length comes from the futi field of the looked-up table, and each slot stays
        // null until that glyph is first requested.
        this.glyphs = new GlyphBase[((RecordHeader9)this.Lookup(StringDecoder2.GetString(1580594270))).futi];
        // Offsets are indexed by glyph number, and GetGlyph also reads offsets[n + 1], so the
        // entry after a glyph marks where its data ends.
        this.offsets = ((LocationTable)this.Lookup(StringDecoder2.GetString(1580594200))).Samples;
    }

    /// <summary>
    /// Parses one glyph from TrueType font.
    /// </summary>
    /// <param name="glyphNumber">Number of glyph</param>
    /// <returns>One glyph</returns>
    public GlyphBase GetGlyph(int glyphNumber)
    {
        // Both arrays are checked because the count field and the offset table length can
        // disagree; a number valid in one but past the end of the other is rejected.
        if (glyphNumber < 0 || glyphNumber >= this.glyphs.Length || glyphNumber >= this.offsets.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(glyphNumber));
        }

        // Two equal neighbouring offsets mean the glyph has no data, e.g. offsets[5] and
        // offsets[6] both 1200. Such a glyph is cached as a SimpleGlyph with zero contours and
        // empty arrays without touching the reader. The last glyph number has no following offset
        // and skips this test.
        if (this.glyphs[glyphNumber] == null && glyphNumber + 1 < this.offsets.Length &&
            this.offsets[glyphNumber] == this.offsets[glyphNumber + 1])
        {
            SimpleGlyph emptyGlyph = new SimpleGlyph(this, 0);
            emptyGlyph.instructions = new int[0];
            emptyGlyph.flags = new int[0];
            emptyGlyph.xCoordinates = new int[0];
            emptyGlyph.yCoordinates = new int[0];
            emptyGlyph.onCurve = new bool[0];
            this.glyphs[glyphNumber] = emptyGlyph;
        }

        // Only a still-empty slot is read, so each glyph is parsed at most once and later calls
        // return the cached instance.
        if (this.glyphs[glyphNumber] == null)
        {
            // CompositeGlyph.ReadBounds calls back into GetGlyph for its components, so nested
            // composites recurse here. This check throws InsufficientExecutionStackException
            // before the stack itself runs out.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            // Keep the reader calls before and after the read paired, since a composite re-enters
            // this method in the middle of reading its own record.
            this.ahus.__na8d79ad67e7c3fa86d12bcc9();
            this.ahus.__n2136ea299f38cf5140485b43(this.offsets[glyphNumber]);
            // A negative contour count selects the composite form; zero or more gives a simple
            // glyph with that many contours.
            int numberOfContours = this.ahus.__ne3296d564644ebe0bfa6b46d();
            if (numberOfContours >= 0)
            {
                this.glyphs[glyphNumber] = new SimpleGlyph(this, numberOfContours);
            }
            else
            {
                this.glyphs[glyphNumber] = new CompositeGlyph(this);
            }

            // The glyph is stored in the cache before its body is read. A component that refers
            // back to the glyph being read therefore gets this partly built instance instead of
            // recursing without end.
            this.glyphs[glyphNumber].ReadBounds();
            this.ahus.__n575bf5ca4dddcfdf65d04405();
        }

        return this.glyphs[glyphNumber];
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        string info = base.ToString();
        for (int k = 0; k < this.glyphs.Length; k++)
        {
            // Glyphs not yet read are null and add only the label for their number.
            info = info + StringDecoder2.GetString(1580210951) + k.ToString() +
                   StringDecoder2.GetString(1580445852) + this.glyphs[k]?.ToString();
        }

        return info;
    }

    /// <summary>
    /// Describes one simple glyph.
    /// </summary>
    internal sealed class SimpleGlyph : GlyphBase
    {
        /// <summary>
        /// Kept alongside the base class's private owner so this class can reach the table's
        /// reader.
        /// </summary>
        private readonly GlyfTable owner;
        /// <summary>
        /// Number of contours
        /// </summary>
        public int contourCount;
        /// <summary>
        /// Number of the last point in each contour, in increasing sort order.
        /// </summary>
        public int[] endPoints;
        /// <summary>
        /// Glyph instructions
        /// </summary>
        public int[] instructions;
        /// <summary>
        /// Point flags
        /// </summary>
        public int[] flags;
        /// <summary>
        /// Points X coordinates
        /// </summary>
        public int[] xCoordinates;
        /// <summary>
        /// Points Y coordinates
        /// </summary>
        public int[] yCoordinates;
        /// <summary>
        /// Flags for the on/off curve
        /// </summary>
        public bool[] onCurve;
        /// <summary>
        /// Stores glyph as a path.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath outline;

        /// <summary>
        /// Initializes a new instance of the SimpleGlyph class for TrueType font
        /// </summary>
        /// <param name="source">Glyph table containing SimpleGlyph</param>
        /// <param name="contourCount">Number of contours</param>
        public SimpleGlyph(GlyfTable source, int contourCount) : base(source)
        {
            this.owner = source;
            this.contourCount = contourCount;
            // endPoints gets one slot per contour, which ReadBounds fills; a glyph made with zero
            // contours has an empty array and so no points.
            this.endPoints = new int[contourCount];
        }

        /// <summary>
        /// Gets name of glyph type
        /// </summary>
        public override string KindName() => StringDecoder2.GetString(1580210377);

        /// <summary>
        /// Sets all points of a simple glyph (reads the glyph from TrueType)
        /// </summary>
        public override void ReadBounds()
        {
            // The bounding box is read first. The end points, the instruction count and
            // instructions, the flags, the x values and the y values then follow in that fixed
            // order.
            base.ReadBounds();
            int i, j, k;
            for (i = 0; i < this.endPoints.Length; i++)
            {
                this.endPoints[i] = this.owner.ahus.__nb244ee932f79ddd96ef55f5e();
                // End points must be non-negative and never decrease. For example, 3, 7, 7 is
                // accepted, but 3, 2 throws InvalidDataException.
                if (this.endPoints[i] < 0 || (i > 0 && this.endPoints[i] < this.endPoints[i - 1]))
                {
                    throw new System.IO.InvalidDataException();
                }
            }

            this.instructions = new int[this.owner.ahus.__nb244ee932f79ddd96ef55f5e()];
            for (i = 0; i < this.instructions.Length; i++)
            {
                this.instructions[i] = this.owner.ahus.__n6f4b34b4060b1af0be1be1ac();
            }

            // The last end point gives the point count: end points 3 and 7 cover points 0 to 7, so
            // 8 points. No contours means no points.
            int pointCount = this.endPoints.Length > 0 ? this.endPoints[this.endPoints.Length - 1] + 1 : 0;
            this.flags = new int[pointCount];
            this.xCoordinates = new int[pointCount];
            this.yCoordinates = new int[pointCount];
            this.onCurve = new bool[pointCount];
            // Flags are compressed. When the test at position 3 holds for a read flag, the next
            // read value is a repeat count, and that many following points reuse the flag without
            // reading. For example, flag F with count 2 fills three slots.
            int repeatCounter = 0;
            int repeatedFlag = 0;
            int flagIterator = 0;
            while (flagIterator < pointCount)
            {
                if (repeatCounter > 0)
                {
                    this.flags[flagIterator] = repeatedFlag;
                    repeatCounter--;
                }
                else
                {
                    this.flags[flagIterator] = this.owner.ahus.__n8e13295802539bd9cec32da6();
                    if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[flagIterator], 3))
                    {
                        repeatCounter = this.owner.ahus.__n6f4b34b4060b1af0be1be1ac();
                        repeatedFlag = this.flags[flagIterator];
                    }
                }

                // The cham checks at positions 6 and 7 run for every flag, repeated ones included,
                // with the same decoded message.
                FlagHelper.cham(this.flags[flagIterator], 6, StringDecoder2.GetString(1580210394));
                FlagHelper.cham(this.flags[flagIterator], 7, StringDecoder2.GetString(1580210394));
                // The test at position 0 of the flag decides whether the point is on the curve;
                // Outline relies on this array.
                this.onCurve[flagIterator] = FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[flagIterator], 0);
                flagIterator++;
            }

            // X values are deltas accumulated in x. When position 1 holds, one value is read and
            // added if position 4 holds or subtracted if not. When position 1 is clear, position 4
            // keeps the previous x; otherwise a value from the other read method is added. For
            // example, reads of 10 then 3, with add then subtract, give x values of 10 then 7.
            int x = 0;
            for (j = 0; j < pointCount; j++)
            {
                if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[j], 1))
                {
                    if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[j], 4))
                    {
                        this.xCoordinates[j] = x = x + this.owner.ahus.__n6f4b34b4060b1af0be1be1ac();
                    }
                    else
                    {
                        this.xCoordinates[j] = x = x - this.owner.ahus.__n6f4b34b4060b1af0be1be1ac();
                    }
                }
                else
                {
                    if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[j], 4))
                    {
                        this.xCoordinates[j] = x;
                    }
                    else
                    {
                        this.xCoordinates[j] = x = x + this.owner.ahus.__ne3296d564644ebe0bfa6b46d();
                    }
                }
            }

            // Y is decoded the same way with positions 2 and 5. The variable x is reused as the
            // running y after being reset to 0, so y deltas start from 0 on their own.
            x = 0;
            for (k = 0; k < pointCount; k++)
            {
                if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[k], 2))
                {
                    if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[k], 5))
                    {
                        this.yCoordinates[k] = x = x + this.owner.ahus.__n6f4b34b4060b1af0be1be1ac();
                    }
                    else
                    {
                        this.yCoordinates[k] = x = x - this.owner.ahus.__n6f4b34b4060b1af0be1be1ac();
                    }
                }
                else
                {
                    if (FlagHelper.__ne9d23ecc5440df33b04c334f(this.flags[k], 5))
                    {
                        this.yCoordinates[k] = x;
                    }
                    else
                    {
                        this.yCoordinates[k] = x = x + this.owner.ahus.__ne3296d564644ebe0bfa6b46d();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a string with the contour end points and the instruction count.
        /// </summary>
        /// <returns>Glyph description</returns>
        public override string ToString()
        {
            // Lists contourCount end points separated by one decoded string, then the instruction
            // count. contourCount equals endPoints.Length, as both come from the constructor.
            string info = base.ToString() + StringDecoder2.GetString(1580704150) + this.contourCount.ToString() +
                          StringDecoder2.GetString(1580210414);
            for (int k = 0; k < this.contourCount; k++)
            {
                info = info + ((k == 0) ? string.Empty : StringDecoder2.GetString(1580709144)) +
                       this.endPoints[k].ToString();
            }

            info = info + StringDecoder2.GetString(1580210416) + this.instructions.Length.ToString() + StringDecoder2.GetString(1580210314);
            return info;
        }

        /// <summary>
        /// ToString with all instructions.
        /// </summary>
        /// <returns>Glyph description with instructions</returns>
        public override string Describe()
        {
            // Appends every instruction formatted with a decoded format string and separator. It
            // needs instructions to be set, which ReadBounds or the empty-glyph branch in GetGlyph
            // does.
            string info = this.ToString() + StringDecoder2.GetString(1580210326);
            for (int k = 0; k < this.instructions.Length; k++)
            {
                info = info + this.instructions[k].ToString(StringDecoder2.GetString(1580719855)) +
                       StringDecoder2.GetString(1580706615);
            }

            string result = info + StringDecoder2.GetString(1580711058);
            return result;
        }

        /// <summary>
        /// Gets actual character outlines. 
        /// </summary>
        /// <returns>Character outlines.</returns>
        public override System.Drawing.Drawing2D.GraphicsPath Outline()
        {
            System.Drawing.Drawing2D.GraphicsPath result;
            // The outline is built once and kept in the field, so later calls return the same
            // instance. CompositeGlyph clones it before transforming, so its transform leaves this
            // copy as it is.
            if (this.outline != null)
            {
                result = this.outline;
                return result;
            }

            // index walks the glyph's points across all contours in order, while pointIndex counts
            // the path points written.
            this.outline = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
            int index = 0;
            int pointIndex = 0;

            int curX, curY, aX, aY, cX, cY;

            int contour = 0;
            // The first point of each contour starts a new figure and is expected on the curve; if
            // it is not, a message goes to standard error.
            while (contour < this.endPoints.Length)
            {
                bool firstPoint = true;
                while (index <= this.endPoints[contour])
                {
                    int p;
                    curX = this.xCoordinates[index];
                    curY = this.yCoordinates[index];
                    if (firstPoint)
                    {
                        this.outline.PathData.Types[index] = 0;
                        this.outline.PathData.Points[pointIndex] = new System.Drawing.PointF(curX, curY);
                        pointIndex++;
                        if (!this.onCurve[index])
                        {
                            System.Console.Error.WriteLine(StringDecoder2.GetString(1580210360));
                        }
                    }
                    else
                    {
                        if (this.onCurve[index])
                        {
                            this.outline.PathData.Types[index] = 1;
                            this.outline.PathData.Points[pointIndex] = new System.Drawing.PointF(curX, curY);
                            pointIndex++;
                        }
                        else
                        {
                            // An off-curve point pairs with the next point. At the last point of a
                            // contour, the partner wraps to the contour's first point:
                            // endPoints[contour - 1] + 1, or 0 for the first contour. For example,
                            // with contours ending at 3 and 7, off-curve point 7 pairs with point
                            // 4.
                            p = 0;
                            if (index == this.endPoints[contour])
                            {
                                if (contour > 0)
                                {
                                    p = this.endPoints[contour - 1] + 1;
                                }
                                else
                                {
                                    p = 0;
                                }
                            }
                            else
                            {
                                // Taking the next point also advances index, so the loop consumes
                                // that point and does not visit it again.
                                p = ++index;
                            }

                            aX = this.xCoordinates[p];
                            aY = this.yCoordinates[p];

                            // An on-curve partner ends the segment with two path points, the
                            // current point and the partner. Otherwise a third point is taken the
                            // same way and three path points are written.
                            if (this.onCurve[p])
                            {
                                this.outline.PathData.Types[index] = 2;
                                this.outline.PathData.Points[pointIndex] = new System.Drawing.PointF(curX, curY);
                                this.outline.PathData.Points[pointIndex + 1] = new System.Drawing.PointF(aX, aY);
                                pointIndex += 2;
                            }
                            else
                            {
                                if (index == this.endPoints[contour])
                                {
                                    if (contour > 0)
                                    {
                                        p = this.endPoints[contour - 1] + 1;
                                    }
                                    else
                                    {
                                        p = 0;
                                    }
                                }
                                else
                                {
                                    p = ++index;
                                }

                                cX = this.xCoordinates[p];
                                cY = this.yCoordinates[p];
                                this.outline.PathData.Types[index] = 3;
                                this.outline.PathData.Points[pointIndex] = new System.Drawing.PointF(curX, curY);
                                this.outline.PathData.Points[pointIndex + 1] = new System.Drawing.PointF(aX, aY);
                                this.outline.PathData.Points[pointIndex + 2] = new System.Drawing.PointF(cX, cY);
                                pointIndex += 3;
                                // After a three-point segment, index has moved to the third point;
                                // if that point is also off the curve, a message is written to
                                // standard error.
                                if (!this.onCurve[index])
                                {
                                    System.Console.Error.WriteLine(StringDecoder2.GetString(1580211053));
                                }
                            }
                        }
                    }

                    firstPoint = false;
                    index++;
                }

                // Type 4 goes at the position just past the contour's last point, once the whole
                // contour has been walked.
                this.outline.PathData.Types[index] = 4;
                contour++;
            }

            result = this.outline;
            return result;
        }
    }

    /// <summary>
    /// Base class describing glyph type.
    /// </summary>
    internal abstract class GlyphBase
    {
        /// <summary>
        /// The table whose reader supplies the box values; it is set once in the constructor.
        /// </summary>
        private readonly GlyfTable owner;

        /// <summary>
        /// These are coordinates for the glyph bounding box. 
        /// </summary>
        public int xMin;
        public int yMin;
        public int xMax;
        public int yMax;

        /// <summary>
        /// Gets a string with glyph name.
        /// </summary>
        public abstract string KindName();
        /// <summary>
        /// Gets actual character outlines. 
        /// </summary>
        /// <returns>Character outlines.</returns>
        public abstract System.Drawing.Drawing2D.GraphicsPath Outline();

        /// <summary>
        /// Initializes a new instance of the GlyphBase class for TrueType font.
        /// </summary>
        /// <param name="source">TrueType font source</param>
        public GlyphBase(GlyfTable source)
        {
            this.owner = source;
        }

        /// <summary>
        /// Reads the glyph bounding box.
        /// </summary>
        public virtual void ReadBounds()
        {
            // The four box values are read in the order xMin, yMin, xMax, yMax. Both subclasses
            // call this first, so their own reads start after the box.
            this.xMin = this.owner.ahus.chah();
            this.yMin = this.owner.ahus.chah();
            this.xMax = this.owner.ahus.chah();
            this.yMax = this.owner.ahus.chah();
        }

        /// <summary>
        /// Gets the glyph bounding box.
        /// </summary>
        /// <returns>The bounding box.</returns>
        public virtual System.Drawing.Rectangle GetBounds()
        {
            // Width and height are the differences, e.g. xMin 10 and xMax 110 give width 100. The
            // values stay in font coordinates with no flip of the y axis.
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(this.xMin, this.yMin, this.xMax - this.xMin, this.yMax - this.yMin);
            return bounds;
        }

        /// <summary>
        /// Returns a string representation of a glyph header.
        /// </summary>
        /// <returns>A string representation of a glyph header</returns>
        public override string ToString()
        {
            string info = StringDecoder2.GetString(1580709942) + this.KindName() + StringDecoder2.GetString(1580210237) + this.xMin.ToString() +
                          StringDecoder2.GetString(1580709144) + this.yMin.ToString() + StringDecoder2.GetString(1580210231) + this.xMax.ToString() +
                          StringDecoder2.GetString(1580709144) + this.yMax.ToString() + StringDecoder2.GetString(1580704161);
            return info;
        }

        /// <summary>
        /// Returns a detailed description of the glyph.
        /// </summary>
        /// <returns>Glyph description</returns>
        public virtual string Describe()
        {
            // The base description is just the header text; SimpleGlyph overrides it to add the
            // instructions.
            string info = this.ToString();
            return info;
        }
    }

    /// <summary>
    /// Describes one composite glyph.
    /// </summary>
    internal sealed class CompositeGlyph : GlyphBase
    {
        private readonly GlyfTable owner;
        /// <summary>
        /// Combined outline of the sub-glyphs.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath path;
        /// <summary>
        /// Number of sub-glyphs.
        /// </summary>
        internal int numberOfGlyphs;

        /// <summary>
        /// Initializes a new instance of the CompositeGlyph class
        /// </summary>
        /// <param name="source">TrueType source containing CompositeGlyph</param>
        public CompositeGlyph(GlyfTable source) : base(source)
        {
            this.owner = source;
        }

        /// <summary>
        /// Gets a string with glyph name.
        /// </summary>
        public override string KindName() => StringDecoder2.GetString(1580210580);

        /// <summary>
        /// Gets actual character outlines. 
        /// </summary>
        /// <returns>Character outlines.</returns>
        public override System.Drawing.Drawing2D.GraphicsPath Outline()
        {
            // Returns the path built by ReadBounds. GetGlyph runs ReadBounds before returning a
            // composite, so glyphs obtained there have it set.
            System.Drawing.Drawing2D.GraphicsPath result = this.path;
            return result;
        }

        /// <summary>
        /// Reads the sub-glyph references and builds the combined outline.
        /// </summary>
        public override void ReadBounds()
        {
            base.ReadBounds();
            this.path = new System.Drawing.Drawing2D.GraphicsPath();
            // Counts the component records, starting again from 0 each time ReadBounds runs.
            this.numberOfGlyphs = 0;

            bool more = true;
            while (more)
            {
                this.numberOfGlyphs++;

                // Each record starts with this reader call. The test at position 5 then decides
                // whether another record follows, and it is made before the component's glyph
                // index is read.
                this.owner.ahus.__nda419a2cbca34dfef34a9243();
                more = this.owner.ahus.__ne9d23ecc5440df33b04c334f(5);
                int glyphIndex = this.owner.ahus.__nb244ee932f79ddd96ef55f5e();

                int arg1, arg2;
                // Position 0 chooses which reader method supplies the two arguments, with one read
                // for each.
                if (this.owner.ahus.__ne9d23ecc5440df33b04c334f(0))
                {
                    arg1 = this.owner.ahus.__ne3296d564644ebe0bfa6b46d();
                    arg2 = this.owner.ahus.__ne3296d564644ebe0bfa6b46d();
                }
                else
                {
                    arg1 = this.owner.ahus.__n71e653b8048fbaf9b84375de();
                    arg2 = this.owner.ahus.__n71e653b8048fbaf9b84375de();
                }

                System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

                // Only with position 1 do the arguments become an x, y offset. Otherwise a message
                // goes to standard error and the component is placed without translation.
                if (this.owner.ahus.__ne9d23ecc5440df33b04c334f(1))
                {
                    m.Translate(arg1, arg2);
                }
                else
                {
                    System.Console.Error.WriteLine(StringDecoder2.GetString(1580210594));
                }

                // Position 3 gives one uniform scale and position 6 gives separate x and y scales.
                // Position 7 reads four values and drops them after a message, which keeps the
                // stream in step. Only the first test that holds is used.
                if (this.owner.ahus.__ne9d23ecc5440df33b04c334f(3))
                {
                    double s = this.owner.ahus.chak();
                    m.Scale((float)s, (float)s);
                }
                else if (this.owner.ahus.__ne9d23ecc5440df33b04c334f(6))
                {
                    double sx = this.owner.ahus.chak();
                    double sy = this.owner.ahus.chak();
                    m.Scale((float)sx, (float)sy);
                }
                else if (this.owner.ahus.__ne9d23ecc5440df33b04c334f(7))
                {
                    System.Console.Error.WriteLine(StringDecoder2.GetString(1580210281));
                    this.owner.ahus.chak();
                    this.owner.ahus.chak();
                    this.owner.ahus.chak();
                    this.owner.ahus.chak();
                }

                // transform
                System.Drawing.Drawing2D.GraphicsPath subPath = 
                    (System.Drawing.Drawing2D.GraphicsPath)this.owner.GetGlyph(glyphIndex).Outline().Clone();
                // Matrix.Translate and Scale prepend by default, so a point is scaled first and
                // then moved: with offset (5, 0) and scale 2, (10, 0) becomes (25, 0). The clone
                // keeps the component's cached outline unchanged.
                subPath.Transform(m);
                // Components are added as separate figures, not joined to the previous one; the
                // clone and the matrix are disposed once added.
                this.path.AddPath(subPath, false);
                subPath.Dispose();
                m.Dispose();
            }
        }

        /// <summary>
        /// Gets a string with composite glyph properties.
        /// </summary>
        /// <returns>A string with composite glyph properties</returns>
        public override string ToString()
        {
            string info = base.ToString() + StringDecoder2.GetString(1580704150) + this.numberOfGlyphs.ToString() +
                          StringDecoder2.GetString(1580210195);
            return info;
        }
    }
}
