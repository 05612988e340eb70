/*
 * A 2-D point that scripts can read and write. The X and Y setters throw when the point is
 * read-only; otherwise they pass the new value through the shared animation property setter.
 * MatrixTransform and Clone always return a new point and leave this one unchanged.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGPoint")]
[Priority(PriorityLevel.High)]
internal sealed class Point2 : ICloneableValue
{
    private float x;
    private float y;

    internal Point2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    [DomName("x")]
    public float X
    {
        get { return x; }
        set
        {
            if (IsReadOnly()) ErrorHelper.ThrowErrorCode7();
            BrushBase4.AnimationUtil.SetProperty<float>(this, ref x, value, StringTable5.Lookup(-844883963));
        }
    }

    [DomName("y")]
    public float Y
    {
        get { return y; }
        set
        {
            if (IsReadOnly()) ErrorHelper.ThrowErrorCode7();
            BrushBase4.AnimationUtil.SetProperty<float>(this, ref y, value, StringTable5.Lookup(-844883955));
        }
    }

    [DomName("matrixTransform")]
    public Point2 MatrixTransform(AffineMatrix2 matrix)
    {
        // Only the A, B, C and D coefficients are applied: x' = A·x + C·y and y' = B·x + D·y. With
        // A=2, B=0, C=0 and D=3, the point (1, 4) becomes (2, 12).
        return new Point2(matrix.A * x + matrix.C * y, matrix.B * x + matrix.D * y);
    }

    internal override object Clone()
    {
        return new Point2(x, y);
    }

    public override string ToString()
    {
        return ConverterRegistry.FormatValue<Point2>(this);
    }
}
