/*
 * Turns a path-gradient brush model into a gradient fill record. The constructor reads the brush,
 * builds a grid of colour stops, and takes eight Bezier segments from the shape's colour blend.
 * WriteGeometry then writes entries whose centre and radius come from segments 0 and 4, and whose
 * colour reference is the grid's index key. WriteGroup writes this record first and the grid after
 * it. Each grid row is four floats: a stop position followed by red, green and blue in 0..1.
 */
using System;
using System.Drawing;

internal sealed class GradientFillRecord : FillBrush
{
    private readonly GradientBrush brush;
    private readonly RangeRecord colorGrid;
    /// <summary>
    /// Eight segments from the colour blend, or null when the blend is not exactly one path of
    /// eight Bezier segments.
    /// </summary>
    private BezierSegment2[] segments;
    private bool firstFlag;
    private bool secondFlag;
    /// <summary>
    /// Fallback stop positions and weights, used by CreateColorGrid when the brush supplies none.
    /// </summary>
    private static readonly float[] defaultPositions = {0, 1};
    private static readonly float[] defaultWeights = {0, 1};

    internal GradientFillRecord(BlockContext tagContext, PathGradientBrushModel shape)
        : base(tagContext)
    {
        brush = (GradientBrush)shape.GetTransform();
        // CreateColorGrid reads brush, so brush must be assigned first; segments come from the
        // shape, not the brush.
        colorGrid = CreateColorGrid();
        segments = GetBezierSegments(shape);
    }

    internal override void WriteGeometry(StringTableWriter handler)
    {
        base.WriteGeometry(handler);
        handler.mos(pt.GetString2(-231353956));
        handler.mow();
        handler.mos(pt.GetString2(-231353965), 3);
        ComputeGradientLine();
        handler.mos(pt.GetString2(-231354242), firstFlag, secondFlag);
        handler.mov(pt.GetString2(-231354292), pt.GetString2(-231419428) + ObjectKindInfo.GetSecondary().GetName());
        // The centre is the midpoint of the gmr().quj() points of segments 0 and 4, and the radius
        // is half their distance. For example, points (0,0) and (10,0) give centre (5,0) and
        // radius 5. This needs segments to hold all eight entries.
        var pf = Midpoint(segments[0].gmr().quj(), segments[4].gmr().quj());
        handler.mos(pt.GetString2(-231354274), pf.X, pf.Y, 0f, pf.X, pf.Y, Distance(segments[0].gmr().quj(), segments[4].gmr().quj())/2);
        // Links this record to the colour grid, which WriteGroup writes after it.
        handler.mov(pt.GetString2(-231354324), colorGrid.GetIndexKey());
        handler.mox();
        pod(handler);
    }

	/// <summary>
	/// Builds a line through the brush bounds at the brush angle. It grows the bounds to the box
	/// that a rectangle rotated by 360 minus jsf() degrees needs and takes that box's left-middle
	/// and right-middle points. It then passes them through the fill matrix after yme is given
	/// jsf() and the centre of the bounds. For a 100 by 50 bound with jsf() 90, the angle is 270,
	/// with cosine 0 and sine magnitude 1, so the box is 50 wide and 100 high.
	/// </summary>
	private PointF[] ComputeGradientLine()
	{
		// Go by what each local reads: endPnty holds Right and endPntx holds Bottom. These first
		// two points are replaced further down.
		float stPntx = brush.jrx().Left;  // Visio starting point x
		float endPnty = brush.jrx().Right; // Visio ending point x
		float stPnty = brush.jrx().Top;   // Visio starting point y
		float endPntx = brush.jrx().Bottom;// Visio ending point y
		var point = new PointF[2];
		point[0] = new PointF(stPntx, stPnty);
		point[1] = new PointF(endPnty, endPntx);
        var angle = 360f - (float)brush.jsf();
		var bound = brush.jrx();
		var reBoundWidth = (float)(bound.Width * Math.Abs(Math.Cos(angle * Math.PI / 180)) + bound.Height * Math.Abs(Math.Sin(angle * Math.PI / 180)));
		var reBoundHeight = (float)(bound.Height * Math.Abs(Math.Cos(angle * Math.PI / 180)) + bound.Width * Math.Abs(Math.Sin(angle * Math.PI / 180)));
		var bcd = new PointF(bound.Left + bound.Width / 2, bound.Top + bound.Height / 2);
		var reBound = new RectangleF(bcd.X - reBoundWidth / 2, bcd.Y - reBoundHeight / 2, reBoundWidth, reBoundHeight);
		point[0] = new PointF(reBound.Left, reBound.Top + reBound.Height / 2);
		point[1] = new PointF(reBound.Right, reBound.Top + reBound.Height / 2);
		var matrix = brush.GetFillSettings().ymm();
		matrix.yme((float)brush.jsf(), new PointF(stPntx + brush.jrx().Width / 2, stPnty + brush.jrx().Height / 2));
		matrix.yme(point);
		return point;
	}

    /// <summary>
    /// Returns the segments only when the colour blend has exactly one item, that item has exactly
    /// eight entries, and every entry is a BezierSegment2; any other case gives null.
    /// </summary>
    private BezierSegment2[] GetBezierSegments(PathGradientBrushModel shape)
    {
        if (shape.GetColorBlend().jum() == 1)
        {
            var row = (GeometryPath)shape.GetColorBlend()[0];
            if (row.jum() == 8)
            {
                var cells = new BezierSegment2[8];
                for (var index = 0; index < row.jum(); index++)
                {
                    if (row[index] is BezierSegment2)
                    {
                        cells[index] = (BezierSegment2) row[index];
                    }
                    else
                    {
                        return null;
                    }
                }
                return cells;
            }
        }
        return null;
    }

    private float Distance(PointF p1, PointF p2)
    {
        return (float) Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
    }


    private PointF Midpoint(PointF p1, PointF p2)
    {
        return new PointF((p1.X + p2.X)/2, (p1.Y + p2.Y)/2);
    }

    /// <summary>
    /// Builds one row per stop, each row holding a position and then red, green and blue. With no
    /// explicit stops, the brush positions and weights (or the defaults) give kp.Length mixed stops
    /// plus a closing stop at 1 in jrz(). With explicit stops, each stop's noy() and nox() fill a
    /// row.
    /// </summary>
    private RangeRecord CreateColorGrid()
    {
        float[][] array;
        int num;
        if (brush.gkc() == null || brush.gkc().Length == 0)
        {
            var kp = brush.gkd();
            if (kp == null)
            {
                kp = defaultPositions;
            }
            var w = brush.gke();
            if (w == null)
            {
                w = defaultWeights;
            }
            // One extra row holds the closing stop. With the default positions and weights, num is
            // 3: row 0 is position 0 in pure jry(), and rows 1 and 2 are position 1 in pure jrz().
            num = kp.Length + 1;
            array = new float[num][];
            for (var k = 0; k < num; k++)
            {
                array[k] = new float[4];
            }

            array[num - 1][0] = 1f;
            for (var index2 = 0; index2 < 3; index2++)
            {
                array[num - 1][index2 + 1] = GetColorComponent(brush.jrz(), index2);
            }
            for (var i = 0; i < num - 1; i++)
            {
                // A position above 1 leaves the row's position at 0. w is indexed like kp, so it
                // needs at least kp.Length entries.
                if (kp[i] <= 1)
                {
                    array[i][0] = kp[i];
                }
                for (var j = 0; j < 3; j++)
                {
                    // This is a linear mix: weight 1 gives jrz(), weight 0 gives jry(), and 0.25
                    // gives a quarter of jrz() plus three quarters of jry().
                    array[i][j + 1] = (w[i] * GetColorComponent(brush.jrz(), j)) + ((1 - w[i]) * GetColorComponent(brush.jry(), j));
                }
            }
        }
        else 
        {
            if (brush.gkc().Length > 0)
            {
                // This changes the brush's own stops. When the first stop's noy() is not 0,
                // nox(0f) is called on it; likewise nox(1f) is called on the last stop when its
                // noy() is not 1 and there is more than one stop.
                if (brush.gkc()[0].noy() != 0)
                {
                    brush.gkc()[0].nox(0f);
                }
                var length = brush.gkc().Length;
                if (length > 1 && brush.gkc()[length - 1].noy() != 1)
                {
                    brush.gkc()[length - 1].nox(1f);
                }
            }
            num = brush.gkc().Length;
            array = new float[num][];
            for (var index2 = 0; index2 < num; index2++)
            {
                array[index2] = new float[4];
            }
            for (var index3 = 0; index3 < num; index3++)
            {
                array[index3][0] = brush.gkc()[index3].noy();
                for (var num4 = 0; num4 < 3; num4++)
                {
                    var color = brush.gkc()[index3].nox();
                    array[index3][num4 + 1] = GetColorComponent(color, num4);
                }
            }
        }

        return FloatGridImage.Create(sheet, array, num, 1, 3);
    }

    /// <summary>
    /// Writes this record's entry and geometry and closes it with WriteEnd, and only then writes
    /// the colour grid that WriteGeometry referenced by index key.
    /// </summary>
    public override void WriteGroup(StringTableWriter writer)
    {
        writer.AddEntry(this);
        writer.mow();
        WriteGeometry(writer);
        writer.mox();
        writer.WriteEnd();
        colorGrid.Write(writer);
    }

    /// <summary>
    /// Returns red, green or blue for index 0, 1 or 2, scaled to 0..1, so 255 gives 1.0 and 51
    /// gives 0.2. Any other index throws ArgumentOutOfRangeException, and alpha is never read.
    /// </summary>
    private static float GetColorComponent(ArgbColor color, int index)
    {
        int index2;
        int index3 = index;
        switch (index3)
        {
            case 0:
                index2 = color.Red2();
                break;
            case 1:
                index2 = color.Green2();
                break;
            case 2:
                index2 = color.Blue2();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return (float)(index2 / 255.0);
    }

    protected override int GetDimensionCount()
    {
        return 2;
    }

	/// <summary>
	/// These are the same fill settings whose ymm() result ComputeGradientLine uses.
	/// </summary>
	protected override TransformMatrix GetCoordinateTransform()
    {
        return brush.GetFillSettings();
    }
}
