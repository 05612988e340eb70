using System.Runtime.InteropServices;

/// <summary>
/// A class implementing the SVGPoint interface.
/// </summary>
[ComVisible(true), Scriptable, Tag("SVGPoint"), Scope(ElementKind.Svg)]
internal sealed class SvgPoint : FlaggedDisposable
{
    private float x;
    private float y;

    internal SvgPoint(float xValue, float yValue)
    {
        x = xValue;
        y = yValue;
    }

    /// <summary>
    /// Get / Set the point's x value.
    /// </summary>
    [Tag("x")]
    public float X
    {
        get => x;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

    /// <summary>
    /// Get / Set the point's y value.
    /// </summary>
    [Tag("y")]
    public float Y
    {
        get => y;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }

    /// <summary>
    /// Apply a matrix transformation to this point, return a new
    /// instance with the result.
    /// </summary>
    /// <param name="matrix">A SvgMatrix containing the transformation.</param>
    [Tag("matrixTransform")]
    public SvgPoint MatrixTransform(SvgMatrix matrix) => new((matrix.ScaleX * x) + (matrix.SkewX * y), (matrix.SkewY * x) + (matrix.ScaleY * y));

    internal override object CreateInstance() => new SvgPoint(x, y);

    public override string ToString() => SerializerRegistry.Serialize(this);
}
