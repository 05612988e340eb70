/*
 * Holds the two coordinates of a path segment tagged as the relative move-to type; the setters
 * refuse changes while the instance is shared and otherwise raise change notification through the
 * observable helpers.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegMovetoRel")]
[Scope(ElementKind.MoveToRel)]
internal sealed class RelativeMoveToSegment : PathSeg
{
    private float _x;

    private float _y;

    internal RelativeMoveToSegment(float x, float y)
        : base(3, StringDecoder2.GetString(1580711584))
    {
        _x = x;
        _y = y;
    }

    [Tag("x")]
    public float X
    {
        get
        {
            return _x;
        }
        set
        {
            // A shared segment cannot change; the setter throws through ThrowHelper before the
            // field is touched.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            ObservableModel.ObservableExtensions.SetProperty(this, ref _x, value, StringDecoder2.GetString(1580565930));
        }
    }

    [Tag("y")]
    public float Y
    {
        get
        {
            return _y;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            ObservableModel.ObservableExtensions.SetProperty(this, ref _y, value, StringDecoder2.GetString(1580565922));
        }
    }

    internal override object CreateInstance()
    {
        // Copies the current coordinates into a new, separate segment.
        return new RelativeMoveToSegment(_x, _y);
    }

    [DebuggerStepThrough]
    internal override RelativeMoveToSegment AsMoveToAbs()
    {
        return this;
    }
}
