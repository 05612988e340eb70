/*
 * Holds the x and y of an absolute move-to path segment. Both setters check IsShared() first and
 * otherwise write through SetProperty with a property name. CreateInstance copies the current
 * coordinates into a new segment.
 */
using System.Text;

[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegMovetoAbs")]
[Scope(ElementKind.Class)]
internal sealed class MoveToAbsSegment : PathSeg
{
    private float x;
    private float y;

    internal MoveToAbsSegment(float x, float y)
        : base(2, StringDecoder2.GetString(1580565970))
    {
        this.x = x;
        this.y = y;
    }

    [Tag("x")]
    public float XCoordinate
    {
        get
        {
            return x;
        }
        set
        {
            // The check runs before the write, so a shared segment reaches ThrowError7 before its
            // stored value is touched.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.x, value, StringDecoder2.GetString(1580565930));
        }
    }

    [Tag("y")]
    public float YCoordinate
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
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.y, value, StringDecoder2.GetString(1580565922));
        }
    }

    internal override object CreateInstance()
    {
        // A fresh segment gets the current values, so later edits to either segment leave the
        // other unchanged.
        return new MoveToAbsSegment(this.x, this.y);
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal override MoveToAbsSegment __n15a37fecdfa80109aeed48f7()
    {
        return this;
    }
}
