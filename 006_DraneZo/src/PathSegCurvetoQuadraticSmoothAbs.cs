/*
 * Path segment holding a single end point (x, y), passed to the base with code 18 and a name
 * string. Both setters throw when IsShared() reports the segment as shared; otherwise they update
 * the field through SetProperty, which also receives a property name string. CreateInstance
 * returns a new segment with the same coordinates, while AsArcAbs returns this same instance.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoQuadraticSmoothAbs")]
[Scope(ElementKind.Interface)]
internal sealed class PathSegCurvetoQuadraticSmoothAbs : PathSeg
{
    private float x;

    private float y;

    internal PathSegCurvetoQuadraticSmoothAbs(float x, float y)
        : base(18, StringDecoder2.GetString(1580565898))
    {
        this.x = x;
        this.y = y;
    }

    [Tag("x")]
    public float X
    {
        get
        {
            return x;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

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

            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }

    internal override object CreateInstance()
    {
        return new PathSegCurvetoQuadraticSmoothAbs(x, y);
    }

    [DebuggerStepThrough]
    internal override PathSegCurvetoQuadraticSmoothAbs AsArcAbs()
    {
        return this;
    }
}
