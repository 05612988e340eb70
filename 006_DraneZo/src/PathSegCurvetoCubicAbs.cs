/*
 * Stores the end point (x, y) and the two control points (x1, y1, x2, y2) of an absolute cubic
 * Bézier path segment as six floats. Each coordinate setter first rejects the write through
 * ThrowHelper.ThrowError7 when IsShared() reports true, then hands the change to
 * ObservableExtensions.SetProperty with a decoded name. CreateInstance builds a new segment from
 * the current coordinates, and AsCurveToCubicSmoothAbs returns the instance itself.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Represents the SVGPathSegCurvetoCubicAbs interface.
/// </summary>
[ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("SVGPathSegCurvetoCubicAbs")]
[ScopeAttribute(ElementKind.JavaScript)]
internal sealed class PathSegCurvetoCubicAbs : PathSeg
{
    #region Fields

    /// <summary>
    /// The constructor and CreateInstance write these fields directly, so only the property setters
    /// run the IsShared check.
    /// </summary>
    private float x;
    private float y;
    private float x1;
    private float y1;
    private float x2;
    private float y2;

    #endregion

    #region Constructors

    /// <summary>
    /// The base receives the fixed type code 6 and a decoded string; coordinates are stored as
    /// given, so NaN or infinity are accepted.
    /// </summary>
    internal PathSegCurvetoCubicAbs(float x, float y, float x1, float y1, float x2, float y2) : base(6, StringDecoder2.GetString(1580565778))
    {
        this.x = x;
        this.y = y;
        this.x1 = x1;
        this.y1 = y1;
        this.x2 = x2;
        this.y2 = y2;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the x.
    /// </summary>
    /// <value>The x.</value>
    [TagAttribute("x")]
    public float X
    {
        get { return x; }
        set
        {
            // Writes to a shared segment are refused before any field changes.
            if (IsShared()) ThrowHelper.ThrowError7();
            // The field is passed by reference together with a decoded name for SetProperty to act
            // on.
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

    /// <summary>
    /// Gets or sets the y.
    /// </summary>
    /// <value>The y.</value>
    [TagAttribute("y")]
    public float Y
    {
        get { return y; }
        set
        {
            if (IsShared()) ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }

    /// <summary>
    /// Gets or sets the x1.
    /// </summary>
    /// <value>The x1.</value>
    [TagAttribute("x1")]
    public float X1
    {
        get { return x1; }
        set
        {
            if (IsShared()) ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x1, value, StringDecoder2.GetString(1580336893));
        }
    }

    /// <summary>
    /// Gets or sets the y1.
    /// </summary>
    /// <value>The y1.</value>
    [TagAttribute("y1")]
    public float Y1
    {
        get { return y1; }
        set
        {
            if (IsShared()) ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref y1, value, StringDecoder2.GetString(1580336884));
        }
    }

    /// <summary>
    /// Gets or sets the x2.
    /// </summary>
    /// <value>The x2.</value>
    [TagAttribute("x2")]
    public float X2
    {
        get { return x2; }
        set
        {
            if (IsShared()) ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x2, value, StringDecoder2.GetString(1580466581));
        }
    }

    /// <summary>
    /// Gets or sets the y2.
    /// </summary>
    /// <value>The y2.</value>
    [TagAttribute("y2")]
    public float Y2
    {
        get { return y2; }
        set
        {
            if (IsShared()) ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref y2, value, StringDecoder2.GetString(1580336783));
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the current six values, so later changes to either object leave the other's
    /// coordinates alone.
    /// </summary>
    internal override object CreateInstance()
    {
        return new PathSegCurvetoCubicAbs(x, y, x1, y1, x2, y2);
    }

    /// <summary>
    /// Returns this instance unchanged; DebuggerStepThrough keeps the debugger from stopping inside
    /// it.
    /// </summary>
    [DebuggerStepThrough]
    internal override PathSegCurvetoCubicAbs AsCurveToCubicSmoothAbs()
    {
        return this;
    }

    #endregion
}
