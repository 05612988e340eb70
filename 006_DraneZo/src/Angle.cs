/// <summary>
/// A relative path segment holding an x,y pair: the constructor passes kind 5 and a decoded name to
/// PathSeg, and both setters refuse writes while IsShared() is true, then store through
/// ObservableExtensions.SetProperty with a decoded property name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegLinetoRel")]
[Scope(ElementKind.OnPageElmeent)]
internal sealed class Angle : PathSeg
{
    internal Angle(float xValue, float yValue) : base(5, StringDecoder2.GetString(1580665441))
    {
        x = xValue;
        y = yValue;
    }

    private float x;
    [Tag("x")]
    public float X
    {
        get { return x; }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

    private float y;
    [Tag("y")]
    public float Y
    {
        get { return y; }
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
        // Copies the current coordinates into a separate segment, so later edits to either one
        // leave the other unchanged.
        return new Angle(x, y);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal override Angle AsCurveToCubicAbs()
    {
        // Returns this same segment, not a converted copy.
        return this;
    }
}
