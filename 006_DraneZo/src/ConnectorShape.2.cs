/*
 * Holds a connector's points in Glyphs as count+1 points, read back as interleaved x,y floats,
 * plus PointIndices, a flat array split into consecutive runs, one run per segment, with run
 * lengths taken from GetDistance. Settings come from the Source BoundsContext through string-table
 * ids, several of which match the static keys. MoveTo records a scale and clears the initialized
 * state and the cached widths. The next GetOrigin or GetWidths then calls EnsureInitialized, which
 * can recompute the label offset and then scales the points. SetEndPoint translates the points,
 * and most queries return empty defaults while Glyphs is null.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

using System.Drawing.Drawing2D;

internal sealed class ConnectorShape : IGlyphPath
{
    /// <summary>
    /// Cached offsets along the main axis, built by GetWidths and cleared by MoveTo whenever the
    /// scale or aspect flag changes.
    /// </summary>
    internal float[] SegmentLengths;

    internal noi Outline;

    /// <summary>
    /// Keys come from the dictionary's Count at each Add in the static constructor, so the order of
    /// those calls fixes them: 0 to 5 for PrimaryKey1 through PrimaryKey6 here, and 0 and 1 for
    /// CountKey and LengthKey in SecondaryAttributes.
    /// </summary>
    internal static Dictionary<int, BoundsContext> PrimaryAttributes = new Dictionary<int, BoundsContext>();

    internal static Dictionary<int, BoundsContext> SecondaryAttributes = new Dictionary<int, BoundsContext>();

    /// <summary>
    /// Flat list of point ids that GetCountAt, LastIndexOfPoint and GetSubPath treat as consecutive
    /// runs, one per segment, each GetDistance(segment, segment) entries long.
    /// </summary>
    internal int[] PointIndices;

    /// <summary>
    /// Scale factors used by ApplyScale; MoveTo forces the factor across the connector's direction
    /// to 1.
    /// </summary>
    internal float ScaleX = 1f;

    internal float ScaleY = 1f;

    internal GlyphSource2 Glyphs = new GlyphSource2(null, new Glyph3[0], new yyc());

    /// <summary>
    /// Chooses the main axis, Y when true and X when false, for widths, spacing and gap offsets,
    /// and decides which scale MoveTo keeps.
    /// </summary>
    internal bool Vertical = true;

    /// <summary>
    /// When false, EnsureInitialized asks ApplyScale to scale the per-glyph transforms as well as
    /// the points.
    /// </summary>
    internal bool KeepAspect = true;

    /// <summary>
    /// Result of ComputeLabelOffset. ApplyScale multiplies it by the current scale, and GetOrigin
    /// returns it.
    /// </summary>
    internal PointF LabelOffsetValue;

    internal PointF OriginPoint;

    /// <summary>
    /// Returned by GetStartPoint while Outline is non-null.
    /// </summary>
    internal PointF anchorValue = default(PointF);

    /// <summary>
    /// Together with initialized, this lets SetEndPoint translate the existing points.
    /// EnsureInitialized and ApplyScale clear it.
    /// </summary>
    private bool positioned;

    /// <summary>
    /// Set by EnsureInitialized once the label offset and scaling have run. MoveTo clears it when
    /// the scale changes so that work runs again.
    /// </summary>
    private bool initialized;

    private bool boundsValid;

    internal BoundsContext Source;

    private static readonly BoundsContext PrimaryKey4;

    private static readonly BoundsContext PrimaryKey5;

    private static readonly BoundsContext PrimaryKey6;

    private static readonly BoundsContext PrimaryKey1;

    public static readonly BoundsContext WidthKey;

    public static readonly BoundsContext HeightKey;

    public static readonly BoundsContext VerticalOffsetKey;

    public static readonly BoundsContext OffsetKey;

    private static readonly BoundsContext PrimaryKey2;

    private static readonly BoundsContext PrimaryKey3;

    private static readonly BoundsContext ReservedKey;

    public static readonly BoundsContext CountKey;

    public static readonly BoundsContext StartKey;

    public static readonly BoundsContext EndKey;

    public static readonly BoundsContext LengthKey;

    private static readonly BoundsContext OrientationKey;

    private static readonly BoundsContext VerticalValue;

    /// <summary>
    /// Each key wraps the string found for its id. The ids for OrientationKey, VerticalOffsetKey
    /// and OffsetKey are the same ones the instance methods pass to the source's getter.
    /// </summary>
    static ConnectorShape()
    {
        ConnectorShape.PrimaryKey4 = new BoundsContext(StringTable5.Lookup(-844883963));
        ConnectorShape.PrimaryKey5 = new BoundsContext(StringTable5.Lookup(-844883955));
        ConnectorShape.PrimaryKey6 = new BoundsContext(StringTable5.Lookup(-843661702));
        ConnectorShape.PrimaryKey1 = new BoundsContext(StringTable5.Lookup(-843661823));
        ConnectorShape.WidthKey = new BoundsContext(StringTable5.Lookup(-843661816));
        ConnectorShape.HeightKey = new BoundsContext(StringTable5.Lookup(-843661790));
        ConnectorShape.VerticalOffsetKey = new BoundsContext(StringTable5.Lookup(-843661625));
        ConnectorShape.OffsetKey = new BoundsContext(StringTable5.Lookup(-843661594));
        ConnectorShape.PrimaryKey2 = new BoundsContext(StringTable5.Lookup(-843661693));
        ConnectorShape.PrimaryKey3 = new BoundsContext(StringTable5.Lookup(-843661676));
        ConnectorShape.ReservedKey = new BoundsContext(StringTable5.Lookup(-843661649));
        ConnectorShape.CountKey = new BoundsContext(StringTable5.Lookup(-843661640));
        ConnectorShape.StartKey = new BoundsContext(StringTable5.Lookup(-843661495));
        ConnectorShape.EndKey = new BoundsContext(StringTable5.Lookup(-843661468));
        ConnectorShape.LengthKey = new BoundsContext(StringTable5.Lookup(-843661447));
        ConnectorShape.OrientationKey = new BoundsContext(StringTable5.Lookup(-843661545));
        ConnectorShape.VerticalValue = new BoundsContext(StringTable5.Lookup(-843661532));
        ConnectorShape.PrimaryAttributes.Add(ConnectorShape.PrimaryAttributes.Count, ConnectorShape.PrimaryKey1);
        ConnectorShape.PrimaryAttributes.Add(ConnectorShape.PrimaryAttributes.Count, ConnectorShape.PrimaryKey2);
        ConnectorShape.PrimaryAttributes.Add(ConnectorShape.PrimaryAttributes.Count, ConnectorShape.PrimaryKey3);
        ConnectorShape.SecondaryAttributes.Add(ConnectorShape.SecondaryAttributes.Count, ConnectorShape.CountKey);
        ConnectorShape.SecondaryAttributes.Add(ConnectorShape.SecondaryAttributes.Count, ConnectorShape.LengthKey);
        ConnectorShape.PrimaryAttributes.Add(ConnectorShape.PrimaryAttributes.Count, ConnectorShape.PrimaryKey4);
        ConnectorShape.PrimaryAttributes.Add(ConnectorShape.PrimaryAttributes.Count, ConnectorShape.PrimaryKey5);
        ConnectorShape.PrimaryAttributes.Add(ConnectorShape.PrimaryAttributes.Count, ConnectorShape.PrimaryKey6);
    }

    /// <summary>
    /// Glyphs is set to null here, replacing the empty GlyphSource2 from the field initializer, so
    /// every member guarded on Glyphs returns its empty result until Glyphs is assigned.
    /// </summary>
    public ConnectorShape(BoundsContext source, int[] pointIndices, PointF origin, yyc style)
    {
        this.Source = source;
        this.OriginPoint = origin;
        this.PointIndices = pointIndices;
        this.Glyphs = null;
        if (this.Source != null)
        {
            this.Source.__n14e9daded4012e1f992e491e();
        }
        // The orientation value is compared by reference against VerticalValue. Only that exact
        // instance makes the shape vertical; any other value, or none, makes it horizontal.
        this.Vertical = (source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661545)) == (object)ConnectorShape.VerticalValue);
        // Outline is never left null: an existing value from the source is reused, and otherwise a
        // new empty path is wrapped.
        if (source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661507)) != null)
        {
            this.Outline = (noi)source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661507));
            return;
        }
        this.Outline = new noi(new GraphicsPath());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public GlyphSource2 GetCurves()
    {
        return this.Glyphs;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetEndPoint()
    {
        return this.OriginPoint;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetEndPoint(PointF point)
    {
        // Only a real change does anything. The points are shifted only after initialization or
        // positioning, while the new origin is stored in either case.
        if (point.X != this.OriginPoint.X || point.Y != this.OriginPoint.Y)
        {
            if ((this.positioned || this.initialized) && this.Glyphs != null)
            {
                // Every one of the count+1 points moves by the same delta. For example, moving the
                // origin from (0,0) to (5,3) turns a point at (10,2) into (15,5).
                float dx = point.X - this.OriginPoint.X;
                float dy = point.Y - this.OriginPoint.Y;
                int count = this.Glyphs.__nfde186bb3ac4082b16417af9();
                float[] coordinates = this.Glyphs.__nbc22a79da080b51298e98241(0, count + 1, null);
                PointF moved = default(PointF);
                for (int i = 0; i <= count; i++)
                {
                    // The coordinates array interleaves x and y, so point i sits at indexes 2*i
                    // and 2*i+1.
                    moved.X = coordinates[2 * i] + dx;
                    moved.Y = coordinates[2 * i + 1] + dy;
                    this.Glyphs.__nba75264d07480685c339e52b(i, moved);
                }
            }
            this.OriginPoint = point;
            this.boundsValid = false;
        }
    }

    /// <summary>
    /// Only the scale along the main axis is kept. A vertical shape called with (2, 3, true) stores
    /// ScaleX 1 and ScaleY 3.
    /// </summary>
    public void MoveTo(float scaleX, float scaleY, bool keepAspect)
    {
        if (this.Vertical)
        {
            scaleX = 1f;
        }
        else
        {
            scaleY = 1f;
        }
        // On a change, clearing initialized and the width cache makes the next GetOrigin or
        // GetWidths rerun EnsureInitialized and rebuild the offsets.
        if (scaleX != this.ScaleX || scaleY != this.ScaleY || keepAspect != this.KeepAspect)
        {
            this.initialized = false;
            this.SegmentLengths = null;
            this.boundsValid = false;
            this.ScaleX = scaleX;
            this.ScaleY = scaleY;
            this.KeepAspect = keepAspect;
        }
    }

    /// <summary>
    /// Returns a default GlyphOutline rather than null when there are no glyphs.
    /// </summary>
    public GlyphOutline GetGlyph(int index)
    {
        if (this.Glyphs == null)
        {
            return new GlyphOutline();
        }
        return this.Glyphs.fbfj(index);
    }

    public hbk CreateEmptyHandle()
    {
        return new hbk();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetSegmentCount()
    {
        if (this.Glyphs == null)
        {
            return 0;
        }
        return this.Glyphs.__nfde186bb3ac4082b16417af9();
    }

    /// <summary>
    /// GetCountAt, LastIndexOfPoint and GetSubPath call this with start equal to end and use the
    /// result as the number of PointIndices entries that segment owns.
    /// </summary>
    public int GetDistance(int start, int end)
    {
        if (this.Glyphs == null)
        {
            return 0;
        }
        return this.Glyphs.fbfk(start, end);
    }

    /// <summary>
    /// Reads an integer flag word from the source and returns true when bit 0 is clear. That
    /// includes the case where the value is absent, because flags then stays 0.
    /// </summary>
    internal bool IsEnabled()
    {
        this.Source.__n14e9daded4012e1f992e491e();
        int flags = 0;
        if (this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661362)) != null)
        {
            flags = (int)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661362));
        }
        return (flags & 1) == 0;
    }

    /// <summary>
    /// Triggers lazy initialization so the returned label offset reflects the current scale.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetOrigin()
    {
        this.EnsureInitialized();
        return this.LabelOffsetValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public GraphicsPath GetOutline()
    {
        if (this.Glyphs == null)
        {
            return new GraphicsPath();
        }
        return this.Glyphs.__n80ab1e86d978dc7f6b579569();
    }

    /// <summary>
    /// Returns the cached array when present. Otherwise it initializes, then measures each point's
    /// coordinate on the main axis relative to point 0: a vertical shape with y values 10, 14 and
    /// 20 gives 0, 4 and 10. With no glyphs, an empty array is cached.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public float[] GetWidths()
    {
        if (this.SegmentLengths != null)
        {
            return this.SegmentLengths;
        }
        if (!this.initialized)
        {
            this.EnsureInitialized();
        }
        int count = 0;
        this.SegmentLengths = new float[0];
        if (this.Glyphs != null)
        {
            count = this.Glyphs.__nfde186bb3ac4082b16417af9();
            float[] coordinates = this.Glyphs.__nbc22a79da080b51298e98241(0, count + 1, null);
            this.SegmentLengths = new float[count + 1];
            // Axis 1 selects the y slot of each interleaved pair.
            int axis = 0;
            if (this.Vertical)
            {
                axis = 1;
            }
            float start = coordinates[axis];
            for (int i = 0; i < count + 1; i++)
            {
                this.SegmentLengths[i] = coordinates[2 * i + axis] - start;
            }
        }
        return this.SegmentLengths;
    }

    /// <summary>
    /// Ignores its index and returns a new, empty path every time. GetClipBounds uses this result.
    /// </summary>
    public GraphicsPath GetPath(int index)
    {
        return new GraphicsPath();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public RectangleF GetBounds9()
    {
        if (this.Glyphs == null)
        {
            return default(RectangleF);
        }
        return this.Glyphs.__nb9f46e595efb5a3b1878c5c1(this.Source);
    }

    /// <summary>
    /// Ignores the index and returns the snapped rotation angle from GetRotationAngle as a float.
    /// </summary>
    public float GetLengthAt(int index)
    {
        return (float)this.GetRotationAngle();
    }

    /// <summary>
    /// Collects the paths of the segments whose current PointIndices entry lies in [from, to],
    /// swapping the bounds first if they arrive reversed. Returns null when no segment contributes
    /// a path.
    /// </summary>
    public GraphicsPath GetSubPath(int from, int to)
    {
        if (from > to)
        {
            int swap = from;
            from = to;
            to = swap;
        }
        GraphicsPath path = null;
        int count = this.GetSegmentCount();
        int position = 0;
        for (int i = 0; i < count; i++)
        {
            // position points at the first entry of segment i's run, and only that entry is tested
            // against the range.
            int point = this.PointIndices[position];
            if (point >= from && point <= to && this.Glyphs.__nd0fda7b12db4173d420922a7(i))
            {
                GraphicsPath glyphPath = this.Glyphs.__n3d7635309b1ce32c80c4b786(i);
                if (glyphPath != null && path == null)
                {
                    path = new GraphicsPath();
                }
                if (glyphPath != null)
                {
                    path.AddPath(glyphPath, false);
                }
            }
            // Moves past this segment's run. The position is clamped to the last entry, so later
            // segments reuse that entry instead of reading past the array.
            position += this.GetDistance(i, i);
            if (position >= this.PointIndices.Length)
            {
                position = this.PointIndices.Length - 1;
            }
        }
        return path;
    }

    /// <summary>
    /// Returns true only when value lies strictly within 1E-05 of limit on either side. Value
    /// 2.000005 with limit 2 passes, while 1.9 fails because 1.90001 is not above 2.
    /// </summary>
    public static bool ApproximatelyLessOrEqual(float value, float limit)
    {
        if (!(value + 1E-05f > limit))
        {
            return false;
        }
        return value - 1E-05f < limit;
    }

    /// <summary>
    /// Reads the vertical offset when the shape is vertical and that value exists, and the plain
    /// offset otherwise. It then normalizes the angle to [0, 360) and snaps it to the nearest
    /// quarter turn: -100 becomes 260 and then 270, 45 snaps to 0, and 46 snaps to 90.
    /// </summary>
    internal int GetRotationAngle()
    {
        int angle = 0;
        this.Source.__n14e9daded4012e1f992e491e();
        float value = 0f;
        if (this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661625)) != null && this.Vertical)
        {
            // The cast unboxes the value as int, so a value stored as any other type throws
            // InvalidCastException.
            value = (int)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661625));
        }
        else if (this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661594)) != null)
        {
            value = (int)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661594));
        }
        if (value != 0f)
        {
            angle = (int)value;
        }
        // These loops bring any angle into the range 0 to 359; for example, 725 becomes 5.
        while (angle < 0)
        {
            angle += 360;
        }
        while (angle >= 360)
        {
            angle -= 360;
        }
        // Boundary angles go to the lower quarter: 135 gives 90, 225 gives 180, and 315 gives 270.
        if (angle <= 45 || angle > 315)
        {
            angle = 0;
        }
        else if (angle <= 135)
        {
            angle = 90;
        }
        else if (angle <= 225)
        {
            angle = 180;
        }
        else
        {
            angle = 270;
        }
        return angle;
    }

    /// <summary>
    /// Linear search over every entry, ignoring the segment runs.
    /// </summary>
    public bool IsSet(int point)
    {
        for (int i = 0; i < this.PointIndices.Length; i++)
        {
            if (point == this.PointIndices[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Merges count paths pairwise into paths[0] in rounds, halving count each round, then appends
    /// the result to target. The array is changed in place, and merged-away slots are set to null.
    /// With five paths, round one folds 1 into 0, folds 3 into 2 (then moved to slot 1), and folds
    /// the odd path 4 into slot 1. Round two folds 1 into 0, and count 1 then adds paths[0] to
    /// target. A count of 0 adds nothing.
    /// </summary>
    public static void MergePaths(GraphicsPath target, GraphicsPath[] paths, int count)
    {
        for (; count > 1; count /= 2)
        {
            int merged = 0;
            int i = 1;
            while (i < count)
            {
                paths[i - 1].AddPath(paths[i], false);
                paths[merged++] = paths[i - 1];
                paths[i] = null;
                i += 2;
            }
            // An odd count leaves the last path without a partner, so it is appended to the last
            // merged path rather than dropped.
            if ((count & 1) == 1)
            {
                paths[merged - 1].AddPath(paths[count - 1], false);
            }
        }
        if (count == 1)
        {
            target.AddPath(paths[0], false);
        }
    }

    /// <summary>
    /// Runs once per scale setting. If the source's boolean flag is set, the label offset is
    /// recomputed before scaling, so ApplyScale then scales the new offset too. Per-glyph
    /// transforms are scaled only when KeepAspect is false.
    /// </summary>
    internal void EnsureInitialized()
    {
        if (this.initialized)
        {
            return;
        }
        this.Source.__n14e9daded4012e1f992e491e();
        bool flag = false;
        if (this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661347)) != null)
        {
            flag = (bool)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661347));
        }
        if (flag)
        {
            // All three values are unboxed as float, so when the flag is true they must exist and
            // be stored as float.
            this.LabelOffsetValue = this.ComputeLabelOffset((float)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661336)), (float)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661318)), (float)this.Source.__nc585a65328dd0d7b68b40a86(StringTable5.Lookup(-843661419)));
            this.positioned = false;
        }
        this.ApplyScale(!this.KeepAspect);
        this.initialized = true;
        this.boundsValid = false;
    }

    /// <summary>
    /// Rebuilds the points in up to two passes and returns a label offset. The first pass runs when
    /// count exceeds 1 and startOffset or spacing is nonzero; it adds start plus spacing to every
    /// step along the main axis, so vertical y values 0, 5 and 9 with spacing 2 and no start become
    /// 0, 7 and 13. The second pass runs when gap is nonzero; it spreads runs of near-zero-width
    /// glyphs evenly and adds the gap to them.
    /// </summary>
    internal PointF ComputeLabelOffset(float startOffset, float spacing, float gap)
    {
        bool noStart = true;
        bool hasGap = false;
        bool hasSpacing = false;
        float start = 0f;
        float step = 0f;
        if (startOffset != 0f)
        {
            start = startOffset;
            noStart = false;
        }
        if (spacing != 0f)
        {
            step = spacing;
            hasSpacing = true;
        }
        if (gap != 0f)
        {
            hasGap = true;
        }
        if (this.Glyphs == null)
        {
            return new PointF(0f, 0f);
        }
        int count = this.Glyphs.__nfde186bb3ac4082b16417af9();
        float dx = 0f;
        float dy = 0f;
        PointF[] points = new PointF[count + 1];
        PointF previous = this.Glyphs.__na5aa42b1c57edd6840ee993d(0);
        this.Glyphs.__n1a501b1f8a40a185c0a4930e(0);
        float x = previous.X;
        float y = previous.Y;
        // The starting result is the current offset minus the extent from point 0 to point
        // count-1, measured before either pass. The return adds that extent back as measured
        // afterwards, so it equals LabelOffsetValue plus the growth of that extent plus
        // start+spacing on the main axis.
        float resultX = this.LabelOffsetValue.X - (this.Glyphs.__na5aa42b1c57edd6840ee993d(count - 1).X - x);
        float resultY = this.LabelOffsetValue.Y - (this.Glyphs.__na5aa42b1c57edd6840ee993d(count - 1).Y - y);
        PointF result = new PointF(resultX, resultY);
        // Any exception in either pass is discarded. Points already written back stay as they are,
        // and the return value is computed from the current points.
        try
        {
            if (count > 1 && (hasSpacing || !noStart))
            {
                for (int i = 1; i <= count; i++)
                {
                    PointF current = this.Glyphs.__na5aa42b1c57edd6840ee993d(i);
                    if (i != count)
                    {
                        this.Glyphs.__n1a501b1f8a40a185c0a4930e(i);
                    }
                    dx = current.X - previous.X;
                    dy = current.Y - previous.Y;
                    if (noStart)
                    {
                        if (this.Vertical)
                        {
                            dy += step;
                        }
                        else
                        {
                            dx += step;
                        }
                    }
                    else if (this.Vertical)
                    {
                        dy += start + step;
                    }
                    else
                    {
                        dx += start + step;
                    }
                    x += dx;
                    y += dy;
                    points[i] = new PointF(x, y);
                    previous = current;
                }
                for (int i = 1; i <= count; i++)
                {
                    this.Glyphs.__nba75264d07480685c339e52b(i, points[i]);
                }
            }
            // The start and spacing shift applies to the result even when the first pass was
            // skipped.
            if (this.Vertical)
            {
                result.Y = result.Y + start + step;
            }
            else
            {
                result.X = result.X + start + step;
            }
            dx = 0f;
            dy = 0f;
            previous = this.Glyphs.__na5aa42b1c57edd6840ee993d(0);
            x = previous.X;
            y = previous.Y;
            if (count > 1 && hasGap)
            {
                for (int i = 1; i < count; i++)
                {
                    PointF current = this.Glyphs.__na5aa42b1c57edd6840ee993d(i);
                    dx = current.X - previous.X;
                    dy = current.Y - previous.Y;
                    bool collapsed = false;
                    int first = i;
                    int last = i;
                    GlyphOutline glyph = this.Glyphs.fbfj(i);
                    // A glyph narrower than 0.01, or one meeting the second test, starts a run. i
                    // and last advance until a glyph fails both tests or index count-1 is reached,
                    // and that closing glyph belongs to the run.
                    while (glyph.__nd3f96eb039d48d283482cd0e().Width < 0.01 || glyph.__n21f6048b1ea958ce96c57235())
                    {
                        collapsed = true;
                        if (i == count - 1)
                        {
                            break;
                        }
                        i++;
                        last++;
                        current = this.Glyphs.__na5aa42b1c57edd6840ee993d(i);
                        glyph = this.Glyphs.fbfj(i);
                    }
                    if (collapsed)
                    {
                        int span = last - first;
                        // The run and its closing glyph share the distance from previous evenly,
                        // and each step also gets an equal share of the gap. With previous at x 0,
                        // glyphs 1 and 2 collapsed, glyph 3 at x 30 and a gap of 3, points 1 to 3
                        // land at 11, 22 and 33.
                        dx = (current.X - previous.X) / (span + 1);
                        dy = (current.Y - previous.Y) / (span + 1);
                        if (this.Vertical)
                        {
                            dy += gap / (span + 1);
                        }
                        else
                        {
                            dx += gap / (span + 1);
                        }
                        for (int j = first; j <= last; j++)
                        {
                            x += dx;
                            y += dy;
                            points[j] = new PointF(x, y);
                        }
                    }
                    else
                    {
                        dx = current.X - previous.X;
                        dy = current.Y - previous.Y;
                        x += dx;
                        y += dy;
                        points[i] = new PointF(x, y);
                    }
                    previous = current;
                }
                // The final point keeps its original distance from the last point processed.
                PointF end = this.Glyphs.__na5aa42b1c57edd6840ee993d(count);
                x += end.X - previous.X;
                y += end.Y - previous.Y;
                points[count] = new PointF(x, y);
                for (int i = 1; i <= count; i++)
                {
                    this.Glyphs.__nba75264d07480685c339e52b(i, points[i]);
                }
            }
        }
        catch (Exception)
        {
        }
        PointF lastPoint = this.Glyphs.__na5aa42b1c57edd6840ee993d(count - 1);
        float lastX = lastPoint.X;
        PointF firstPoint = this.Glyphs.__na5aa42b1c57edd6840ee993d(0);
        float width = lastX - firstPoint.X;
        PointF lastPoint2 = this.Glyphs.__na5aa42b1c57edd6840ee993d(count - 1);
        float lastY = lastPoint2.Y;
        PointF firstPoint2 = this.Glyphs.__na5aa42b1c57edd6840ee993d(0);
        float height = lastY - firstPoint2.Y;
        return new PointF(width + result.X, height + result.Y);
    }

    /// <summary>
    /// Scales every point about point 0 and also scales LabelOffsetValue; for example, ScaleY 2
    /// moves y 15 to 20 when point 0 is at y 10. Does nothing when both scales are 1.
    /// </summary>
    internal void ApplyScale(bool scaleTransforms)
    {
        if (this.ScaleX == 1f && this.ScaleY == 1f)
        {
            return;
        }
        Matrix scaling = new Matrix();
        scaling.Scale(this.ScaleX, this.ScaleY);
        bool scalingUsed = false;
        if (this.Glyphs != null)
        {
            int count = this.Glyphs.__nfde186bb3ac4082b16417af9();
            float[] coordinates = this.Glyphs.__nbc22a79da080b51298e98241(0, count + 1, null);
            float originX = coordinates[0];
            float originY = coordinates[1];
            PointF scaled = default(PointF);
            for (int i = 0; i <= count; i++)
            {
                float offsetX = coordinates[2 * i] - originX;
                float offsetY = coordinates[2 * i + 1] - originY;
                scaled.X = originX + offsetX * this.ScaleX;
                scaled.Y = originY + offsetY * this.ScaleY;
                this.Glyphs.__nba75264d07480685c339e52b(i, scaled);
                // Transforms are touched only for indexes below count. A glyph with a matrix has
                // it scaled in place, and every glyph without one receives the same shared scaling
                // instance.
                if (scaleTransforms && i != count)
                {
                    Matrix matrix = this.Glyphs.__nd229079686dd1747b2c15daa(i);
                    if (matrix != null)
                    {
                        matrix.Scale(this.ScaleX, this.ScaleY);
                        this.Glyphs.__nc4bc8a026a03742d43b656a5(i, matrix);
                    }
                    else
                    {
                        this.Glyphs.__nc4bc8a026a03742d43b656a5(i, scaling);
                        scalingUsed = true;
                    }
                }
            }
            this.positioned = false;
            this.LabelOffsetValue = new PointF(this.LabelOffsetValue.X * this.ScaleX, this.LabelOffsetValue.Y * this.ScaleY);
        }
        // The shared matrix is disposed only when no glyph was given it.
        if (!scalingUsed)
        {
            scaling.Dispose();
        }
    }

    /// <summary>
    /// Inflates the glyph bounds by the bounds of GetPath(1), which is a new empty path.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public RectangleF GetClipBounds()
    {
        if (this.Glyphs != null)
        {
            RectangleF result = this.Glyphs.__n69e25d0efbb2bb3b30e34315();
            RectangleF bounds = this.GetPath(1).GetBounds();
            result.Inflate(bounds.Width, bounds.Height);
            return result;
        }
        return default(RectangleF);
    }

    /// <summary>
    /// The constructor always leaves Outline non-null, so GetOrigin and its lazy initialization run
    /// only if Outline is later cleared.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetStartPoint()
    {
        if (this.Outline == null)
        {
            return this.GetOrigin();
        }
        return this.anchorValue;
    }

    /// <summary>
    /// Walks PointIndices run by run and returns the first segment whose run contains point, or -1.
    /// With run lengths 2 and 3 and PointIndices 4, 7, 1, 9, 2, point 9 gives segment 1. Running
    /// out of entries also gives -1, but only after the last entry has been compared.
    /// </summary>
    public int GetCountAt(int point)
    {
        int count = this.GetSegmentCount();
        int position = 0;
        for (int segment = 0; segment < count; segment++)
        {
            int length = this.GetDistance(segment, segment);
            for (int i = 0; i < length; i++)
            {
                int value = this.PointIndices[position++];
                if (point == value)
                {
                    return segment;
                }
                if (position >= this.PointIndices.Length)
                {
                    return -1;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Works like GetCountAt but from the end, so it returns the last segment containing point.
    /// With the same data, segment 1 reads 2, 9, 1 and segment 0 reads 7, 4.
    /// </summary>
    public int LastIndexOfPoint(int point)
    {
        int count = this.GetSegmentCount();
        int position = this.PointIndices.Length - 1;
        for (int segment = count - 1; segment >= 0; segment--)
        {
            int length = this.GetDistance(segment, segment);
            for (int i = 0; i < length; i++)
            {
                int value = this.PointIndices[position--];
                if (point == value)
                {
                    return segment;
                }
                if (position < 0)
                {
                    return -1;
                }
            }
        }
        return -1;
    }
}
