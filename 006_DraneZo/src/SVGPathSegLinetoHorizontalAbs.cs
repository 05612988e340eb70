/*
 * Script-visible path segment for an absolute horizontal line-to that stores only an x coordinate.
 * The base class receives type code 12 and a name string. Writes to X are rejected on shared
 * instances, and all other writes go through SetProperty, which reports the change.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegLinetoHorizontalAbs")]
[Scope(ElementKind.All)]
internal sealed class SVGPathSegLinetoHorizontalAbs : PathSeg
{
    private float x;

    internal SVGPathSegLinetoHorizontalAbs(float x) : base(12, StringDecoder2.GetString(1580565810))
    {
        this.x = x;
    }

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
            ObservableModel.ObservableExtensions.SetProperty(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

    internal override object CreateInstance()
    {
        // The copy takes only x, because that is the segment's only state.
        return new SVGPathSegLinetoHorizontalAbs(x);
    }

    [DebuggerStepThrough]
    internal override SVGPathSegLinetoHorizontalAbs AsCurveToCubicRel()
    {
        return this;
    }
}
