using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Absolute quadratic curve segment with an end point and one control point; its setters raise
/// change notification through the observable helper.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoQuadraticAbs")]
[Scope(ElementKind.IGnoreConstruct)]
internal sealed class CurvetoQuadraticAbsSegment : PathSeg
{
    /// <summary> 
    /// The coordinate indicating the end point of the curve.
    /// </summary>
    private float x;

    /// <summary> 
    /// The coordinate indicating the end point of the curve.
    /// </summary> 
    private float y;

    /// <summary> 
    /// Control point coordinates. 
    /// </summary>
    private float x1;

    /// <summary> 
    /// Control point coordinates. 
    /// </summary> 
    private float y1;

    /// <summary> 
    /// Initializes a new instance of the <see cref="CurvetoQuadraticAbsSegment"/> class.
    /// </summary>
    /// <param name="x">The value of x.</param> 
    /// <param name="y">The value of y.</param> 
    /// <param name="x1">The value of x1.</param> 
    /// <param name="y1">The value of y1.</param>
    internal CurvetoQuadraticAbsSegment(float x, float y, float x1, float y1) : base(8, StringDecoder2.GetString(1580566010))
    {
        // Fields are written directly here, so building a segment raises no change notification.
        this.x = x;
        this.y = y;
        this.x1 = x1;
        this.y1 = y1;
    }

    /// <summary>
    /// Gets or sets the x.
    /// </summary>
    /// <value>The x.</value>
    [Tag("x")]
    public float X
    {
        get
        {
            return x;
        }
        set
        {
            // A shared segment is read-only, and every setter checks this before changing
            // anything.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            // Going through SetProperty rather than assigning the field lets listeners see the
            // change.
            ObservableModel.ObservableExtensions.SetProperty(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

    /// <summary>
    /// Gets or sets the y.
    /// </summary>
    /// <value>The y.</value>
    [Tag("y")]
    public float Y
    {
        get
        {
            return y;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            ObservableModel.ObservableExtensions.SetProperty(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }

    /// <summary>
    /// Gets or sets the x1.
    /// </summary>
    /// <value>The x1.</value>
    [Tag("x1")]
    public float X1
    {
        get
        {
            return x1;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            ObservableModel.ObservableExtensions.SetProperty(this, ref x1, value, StringDecoder2.GetString(1580336893));
        }
    }

    /// <summary> 
    /// Gets or sets the Y1. 
    /// </summary>
    /// <value>The Y1.</value>
    [Tag("y1")]
    public float Y1
    {
        get
        {
            return y1;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            ObservableModel.ObservableExtensions.SetProperty(this, ref y1, value, StringDecoder2.GetString(1580336884));
        }
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>The clone.</returns>
    internal override object CreateInstance()
    {
        // The clone copies the current coordinates, but the shared state does not carry over, so
        // the copy starts out editable.
        return new CurvetoQuadraticAbsSegment(x, y, x1, y1);
    }

    /// <summary>
    /// Returns the segment itself with no conversion; the base class chooses which typed accessor
    /// is overridden.
    /// </summary>
    [DebuggerStepThrough]
    internal override CurvetoQuadraticAbsSegment AsLineToHorizontalAbs()
    {
        return this;
    }
}
