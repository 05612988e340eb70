using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Relative smooth quadratic segment; it stores only an end point because the control point comes
/// from the previous segment.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoQuadraticSmoothRel")]
[Scope(ElementKind.IGnoreConstruct)]
internal sealed class CurvetoQuadraticSmoothRelSegment : PathSeg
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
    /// Initializes a new instance of the <see cref="CurvetoQuadraticSmoothRelSegment"/> class.
    /// </summary> 
    /// <param name="x">The value of x.</param> 
    /// <param name="y">The value of y.</param>
    internal CurvetoQuadraticSmoothRelSegment(float x, float y) : base(19, StringDecoder2.GetString(1580719090))
    {
        // Assigned directly, so building a segment raises no change notification.
        this.x = x;
        this.y = y;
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
            // Shared segments reject edits before any state changes.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            // This uses the same notification name as the X setter of the absolute segment, so
            // listeners tell the two apart by the segment and not by the name.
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
    /// Clones this instance. 
    /// </summary>
    /// <returns>The clone.</returns>
    internal override object CreateInstance()
    {
        // Only x and y are copied; shared state is not carried into the clone.
        return new CurvetoQuadraticSmoothRelSegment(x, y);
    }

    /// <summary>
    /// Returns this same instance unchanged, with no conversion.
    /// </summary>
    [DebuggerStepThrough]
    internal override CurvetoQuadraticSmoothRelSegment AsCurveToQuadraticRel()
    {
        return this;
    }
}
