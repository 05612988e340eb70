/*
 * A path segment holding four float coordinates for script access. Each setter checks IsShared()
 * and calls ThrowError7 before passing the new value and a name string to SetProperty, and
 * CreateInstance copies the four values into a new segment.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoCubicSmoothRel")]
[Scope(ElementKind.Window | ElementKind.Worker)]
internal sealed class CubicSmoothRelSegment : PathSeg
{
    private float x, y, x2, y2;

    /// <summary>
    /// Passes 17 and a name string to PathSeg; the coordinates are stored as given.
    /// </summary>
    internal CubicSmoothRelSegment(float x, float y, float x2, float y2) : base(17, StringDecoder2.GetString(1580565707))
    {
        this.x = x;
        this.y = y;
        this.x2 = x2;
        this.y2 = y2;
    }

    [Tag("x")]
    public float X
    {
        get => this.x;

        set
        {
            // Same guard as in the other three setters: IsShared() is checked before SetProperty
            // is reached.
            if (this.IsShared())
                ThrowHelper.ThrowError7();
            this.SetProperty(ref this.x, value, StringDecoder2.GetString(1580565930));
        }
    }

    [Tag("y")]
    public float Y
    {
        get => this.y;

        set
        {
            if (this.IsShared())
                ThrowHelper.ThrowError7();
            this.SetProperty(ref this.y, value, StringDecoder2.GetString(1580565922));
        }
    }

    [Tag("x2")]
    public float X2
    {
        get => this.x2;

        set
        {
            if (this.IsShared())
                ThrowHelper.ThrowError7();
            this.SetProperty(ref this.x2, value, StringDecoder2.GetString(1580466581));
        }
    }

    [Tag("y2")]
    public float Y2
    {
        get => this.y2;

        set
        {
            if (this.IsShared())
                ThrowHelper.ThrowError7();
            this.SetProperty(ref this.y2, value, StringDecoder2.GetString(1580336783));
        }
    }

    /// <summary>
    /// Floats are copied by value, so the new segment's fields change independently of this one's.
    /// </summary>
    internal override object CreateInstance() =>
        new CubicSmoothRelSegment(this.x, this.y, this.x2, this.y2);

    [DebuggerStepThrough]
    internal override CubicSmoothRelSegment AsLineToHorizontalRel() => this;
}
