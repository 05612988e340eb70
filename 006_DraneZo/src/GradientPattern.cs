/// <summary>
/// Builds an axial color gradient resource from a bounded element. The constructor turns the
/// element's color stops into a lookup function that maps a position to red, green and blue.
/// OnPrepare writes the gradient's entries: a type value of 2, the extend flags, the axis endpoints
/// derived from the element's angle and the function's identifier, followed by the transform taken
/// from the element's region. Render wraps these entries in this object's node and then renders the
/// function after it.
/// </summary>
internal sealed class GradientPattern : BrushBase
{
    private readonly IBoundedElement element;
    private readonly RangeTable5 function;
    private bool extendStart;
    private bool extendEnd;
    private static readonly float[] defaultDomain = new float[]
    {
        0f,
        1f
    };
    private static readonly float[] defaultRange = new float[]
    {
        0f,
        1f
    };
    internal GradientPattern(RenderContext4 A_0, IBoundedElement A_1) : base(A_0)
    {
        element = A_1;
        // The function is built once here, so stops added to the element after construction are
        // not reflected.
        function = CreateFunction();
    }
    internal override void OnPrepare(StreamTableWriter A_0)
    {
        base.OnPrepare(A_0);
        A_0.WriteRaw(StringDecoder2.GetString(1580246103));
        A_0.WriteBeginEntry();
        A_0.WriteNameInteger(StringDecoder2.GetString(1580246116), 2);
        // Must run before the flags array is written, because it is the call that sets both extend
        // flags to true.
        System.Drawing.PointF[] array = ComputeAxisPoints();
        A_0.WriteNameArray(StringDecoder2.GetString(1580247009), new bool[]
        {
            extendStart,
            extendEnd
        });
        A_0.WriteNameValue(StringDecoder2.GetString(1580246129), StringDecoder2.GetString(1580711127) + Edition.GetPro().GetDisplayName());
        // The axis is written as start x, start y, end x, end y.
        A_0.WriteNameArray(StringDecoder2.GetString(1580247031), new float[]
        {
            array[0].X,
            array[0].Y,
            array[1].X,
            array[1].Y
        });
        A_0.WriteNameValue(StringDecoder2.GetString(1580246019), function.GetIdentifier());
        A_0.WriteEndArray();
        WriteTransform(A_0);
    }
    private System.Drawing.PointF[] ComputeAxisPoints()
    {
        System.Drawing.RectangleF bounds = element.GetBounds();
        float halfHeight = (bounds.Bottom - bounds.Top) / 2f;
        extendEnd = true;
        extendStart = true;
        // C# % keeps the sign, so -90 % 360 is -90, which the next step turns into 270; the angle
        // ends up in [0, 360).
        float angle = element.__ncce87b14b079762048a6dd53() % 360f;
        if (angle < 0f)
        {
            angle += 360f;
        }
        bounds = element.GetBounds();
        System.Drawing.PointF[] array;
        // A 0.0001 tolerance treats angles near 0 or near 360 as a horizontal axis from (X, Y) to
        // (Right, Y).
        if (angle < 0.0001f || System.Math.Abs(angle - 360f) < 0.0001f)
        {
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.X, bounds.Y),
                new System.Drawing.PointF(bounds.Right, bounds.Y)
            };
        }
        else if (System.Math.Abs(angle - 90f) < 0.0001f)
        {
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.X, bounds.Y),
                new System.Drawing.PointF(bounds.X, bounds.Bottom)
            };
        }
        else if (angle < 90f)
        {
            // Between 0 and 90 the axis runs diagonally from (X, Y) to (Right, Bottom); for 45
            // degrees on bounds (0, 0, 100, 50) that is (0, 0) to (100, 50).
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.X, bounds.Y),
                new System.Drawing.PointF(bounds.Right, bounds.Bottom)
            };
        }
        else if (System.Math.Abs(angle - 180f) < 0.0001f)
        {
            // At 180 the horizontal axis is reversed, running from right to left along the top
            // edge.
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.Right, bounds.Y),
                new System.Drawing.PointF(bounds.X, bounds.Y)
            };
        }
        else if (angle < 180f)
        {
            // Between 90 and 180 the axis runs from (Right, Y) to (X, Bottom).
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.Right, bounds.Y),
                new System.Drawing.PointF(bounds.X, bounds.Bottom)
            };
        }
        else if (System.Math.Abs(angle - 270f) < 0.0001f)
        {
            // At 270 the axis runs up the right edge from Bottom to Y.
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.Right, bounds.Bottom),
                new System.Drawing.PointF(bounds.Right, bounds.Y)
            };
        }
        else if (angle < 270f)
        {
            // Between 180 and 270 the axis runs diagonally from (Right, Bottom) back to (X, Y).
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.Right, bounds.Bottom),
                new System.Drawing.PointF(bounds.X, bounds.Y)
            };
        }
        else if (angle < 360f)
        {
            // Between 270 and 360 the axis runs from (X, Bottom) to (Right, Y).
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.X, bounds.Bottom),
                new System.Drawing.PointF(bounds.Right, bounds.Y)
            };
        }
        else
        {
            array = new System.Drawing.PointF[]
            {
                new System.Drawing.PointF(bounds.Left, bounds.Right),
                new System.Drawing.PointF(bounds.Right, halfHeight)
            };
        }
        return array;
    }
    private RangeTable5 CreateFunction()
    {
        // Each stop becomes one row: its position followed by its red, green and blue values
        // scaled to 0..1.
        int num = element.GetPoints().Length;
        float[][] array = new float[num][];
        for (int i = 0; i < num; i++)
        {
            array[i] = new float[4];
        }
        for (int i = 0; i < num; i++)
        {
            array[i][0] = element.GetPoints()[i].__n963d1d8669127034d66503d8();
            for (int j = 0; j < 3; j++)
            {
                System.Drawing.Color color = element.GetPoints()[i].__n61ac52f76ee5af71376a7075();
                array[i][j + 1] = GetColorComponent(color, j);
            }
        }
        // Rows hold one position then three channels, matching the 1 and 3 passed with the row
        // count.
        return LookupTableFunction.Create(layoutHost, array, num, 1, 3);
    }
    public override void Render(StreamTableWriter A_0)
    {
        A_0.WriteNode(this);
        A_0.WriteBeginEntry();
        // The gradient's entries are written between the begin and end markers of this node, so
        // OnPrepare must not write a node of its own.
        OnPrepare(A_0);
        A_0.WriteEndArray();
        A_0.WriteEnd();
        // The function is written after this object has ended, as a separate object following the
        // gradient that names it.
        function.Render(A_0);
    }
    private static float GetColorComponent(System.Drawing.Color A_0, int A_1)
    {
        int num;
        switch (A_1)
        {
            case 0:
                num = A_0.R;
                break;
            case 1:
                num = A_0.G;
                break;
            case 2:
                num = A_0.B;
                break;
            default:
                // Only channel indexes 0 to 2 are valid, which are the only ones CreateFunction
                // passes.
                throw new System.ArgumentOutOfRangeException();
        }
        // For example a green value of 51 gives 0.2.
        return (float)((double)num / 255.0);
    }
    protected override int GetPaintValue()
    {
        return 2;
    }
    protected override IPathBuilder4 GetTransform()
    {
        return element.GetRegion();
    }
}
