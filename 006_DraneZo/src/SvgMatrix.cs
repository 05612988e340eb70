using System.Runtime.InteropServices;

/// <summary>
/// Represents SVG matrix with 2D transformations. Can be used to describe 2D Canvas transformations.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGMatrix")]
[Scope(ElementKind.Interface)]
internal sealed class SvgMatrix : FlaggedDisposable
{
    /// <summary>
    /// Backing store for the six matrix elements; the a..f properties read and write it through
    /// differently named accessors (a=X, b=Y, c=Width, d=Height, e=Radius, f=Angle).
    /// </summary>
    private IPathBuilder4 _matrix;

    /// <summary>
    /// The builder is stored as given, not cloned, so this matrix shares state with whoever passed
    /// it in.
    /// </summary>
    internal SvgMatrix(IPathBuilder4 matrix)
    {
        _matrix = matrix;
    }

    #region Properties

    ///<summary>
    ///  Value of <c>a</c>-element of matrix.
    ///</summary>
    ///
    [Tag("a")]
    public float ScaleX
    {
        get
        {
            IPathBuilder4 mc = _matrix;
            return mc.GetX();
        }
        set
        {
            // A shared instance is read-only; every setter throws before touching the builder so
            // no partial write is made.
            if (IsShared())
                ThrowHelper.ThrowError7();

            _matrix.SetX(value);
            // The change notification is raised only after the value is written, so listeners read
            // the new value.
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580727373));
        }
    }

    ///<summary>
    ///  Value of <c>b</c>-element of matrix.
    ///</summary>
    ///
    [Tag("b")]
    public float SkewY
    {
        get
        {
            IPathBuilder4 mc = _matrix;
            return mc.GetY();
        }
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();

            _matrix.SetY(value);
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580727562));
        }
    }

    ///<summary>
    ///  Value of <c>c</c>-element of matrix.
    ///</summary>
    ///
    [Tag("c")]
    public float SkewX
    {
        get
        {
            IPathBuilder4 mc = _matrix;
            // The c element is kept in the builder's Width slot.
            return mc.GetWidth();
        }
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();

            _matrix.SetWidth(value);
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580565778));
        }
    }

    ///<summary>
    ///  Value of <c>d</c>-element of matrix.
    ///</summary>
    ///
    [Tag("d")]
    public float ScaleY
    {
        get
        {
            IPathBuilder4 mc = _matrix;
            // The d element is kept in the builder's Height slot.
            return mc.GetHeight();
        }
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();

            _matrix.SetHeight(value);
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580717241));
        }
    }

    ///<summary>
    ///  Value of <c>e</c>-element of matrix.
    ///</summary>
    ///
    [Tag("e")]
    public float TranslateX
    {
        get
        {
            IPathBuilder4 mc = _matrix;
            // The e element is kept in the builder's Radius slot.
            return mc.GetRadius();
        }
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();

            _matrix.SetRadius(value);
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580565802));
        }
    }

    ///<summary>
    ///  Value of <c>f</c>-element of matrix.
    ///</summary>
    ///
    [Tag("f")]
    public float TranslateY
    {
        get
        {
            IPathBuilder4 mc = _matrix;
            // The f element is kept in the builder's Angle slot.
            return mc.GetAngle();
        }
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();

            _matrix.SetAngle(value);
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580565794));
        }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Multiplies two matrices. Note: no changes in target matrix.
    /// </summary>
    /// <returns>Matrix multiplied with another.</returns>
    /// <param name="other">Matrix.</param>
    [Tag("multiply")]
    public SvgMatrix Multiply(SvgMatrix other)
    {
        // Works on a clone, so this matrix is left unchanged and the result is a new, unshared
        // instance; the other matrix is appended after this one.
        var matrix = _matrix.Clone();
        matrix.AppendPath(other._matrix);
        return new SvgMatrix(matrix);
    }

    /// <summary>
    /// Inverts this matrix.
    /// </summary>
    /// <returns></returns>
    [Tag("inverse")]
    internal SvgMatrix Inverse()
    {
        // The clone is inverted, not this matrix.
        var matrix = _matrix.Clone();
        matrix.Invert();
        return new SvgMatrix(matrix);
    }

    /// <summary>
    /// Translates the matrix.
    /// </summary>
    /// <param name="x">X translation.</param>
    /// <param name="y">Y translation.</param>
    /// <returns></returns>
    [Tag("translate")]
    public SvgMatrix Translate(float x, float y)
    {
        var matrix = _matrix.Clone();
        // The translation is applied through CurveTo on the clone; this instance stays as it was.
        matrix.CurveTo(x, y);
        return new SvgMatrix(matrix);
    }

    /// <summary>
    /// Scales the matrix.
    /// </summary>
    /// <param name="scale">Scale.</param>
    /// <returns></returns>
    [Tag("scale")]
    public SvgMatrix Scale(float scale)
    {
        // Uniform scaling is non-uniform scaling with equal factors, e.g. Scale(2) equals
        // ScaleNonUniform(2, 2).
        return ScaleNonUniform(scale, scale);
    }

    /// <summary>
    /// Non-uniformly scales the matrix.
    /// </summary>
    /// <param name="scaleX">Scale by X axis.</param>
    /// <param name="scaleY">Scale by Y axis.</param>
    /// <returns></returns>
    [Tag("scaleNonUniform")]
    public SvgMatrix ScaleNonUniform(float scaleX, float scaleY)
    {
        var matrix = _matrix.Clone();
        // The scale factors are applied through LineTo on the clone.
        matrix.LineTo(scaleX, scaleY);
        return new SvgMatrix(matrix);
    }

    /// <summary>
    /// Rotates the matrix.
    /// </summary>
    /// <param name="angle">Angle.</param>
    /// <returns></returns>
    [Tag("rotate")]
    public SvgMatrix Rotate(float angle)
    {
        var matrix = _matrix.Clone();
        matrix.Rotate(angle);
        return new SvgMatrix(matrix);
    }

    /// <summary>
    /// Skews this matrix on the X axis.
    /// </summary>
    /// <param name="angle">Angle.</param>
    /// <returns></returns>
    [Tag("skewX")]
    public SvgMatrix SkewX2(float angle)
    {
        var matrix = _matrix.Clone();
        // A skew along X only passes zero for the Y angle.
        matrix.Skew(angle, 0f);
        return new SvgMatrix(matrix);
    }

    /// <summary>
    /// Skews this matrix on the Y axis.
    /// </summary>
    /// <param name="angle">Angle.</param>
    /// <returns></returns>
    [Tag("skewY")]
    public SvgMatrix SkewY2(float angle)
    {
        var matrix = _matrix.Clone();
        // A skew along Y only passes zero for the X angle.
        matrix.Skew(0f, angle);
        return new SvgMatrix(matrix);
    }

    #endregion Methods

    internal override object CreateInstance()
    {
        // The copy gets its own cloned builder, so later edits to either instance do not affect
        // the other.
        return new SvgMatrix(_matrix.Clone());
    }

    public override string ToString()
    {
        return SerializerRegistry.Serialize<SvgMatrix>(this);
    }

    #region SVGMatrix implementation details

    internal static class MatrixAccessor
    {
        public static IPathBuilder4 GetMatrix(SvgMatrix matrix)
        {
            // Returns the live builder, not a copy; changes made through it show up in this
            // matrix.
            return matrix._matrix;
        }

        public static void SetMatrix(SvgMatrix matrix, IPathBuilder4 value)
        {
            // Replaces the builder directly, without the shared check the property setters do.
            matrix._matrix = value;
        }
    }
    #endregion
}
