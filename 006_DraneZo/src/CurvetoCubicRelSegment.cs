/// <summary>
/// Holds the six coordinates of a relative cubic curve path segment as plain floats, and passes 7
/// and a decoded string to the PathSeg base. Each property setter first checks IsShared() and calls
/// ThrowHelper.ThrowError7 when it is true. It then hands the field by reference, the new value and
/// a decoded string to ObservableExtensions.SetProperty. CreateInstance copies the current values
/// into a new segment, and AsLineToVerticalRel returns the same instance.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoCubicRel")]
[Scope(ElementKind.Discardable)]
internal sealed class CurvetoCubicRelSegment : PathSeg
{
    /// <summary>
    /// All six fields are value-type floats, so copies made by CreateInstance share no state with
    /// this segment.
    /// </summary>
    private float x;
    private float y;
    private float x1;
    private float y1;
    private float x2;
    private float y2;
    internal CurvetoCubicRelSegment(
        float x,
        float y,
        float x1,
        float y1,
        float x2,
        float y2
    ) : base(7, StringDecoder2.GetString(1580665465))
    {
        this.x = x;
        this.y = y;
        this.x1 = x1;
        this.y1 = y1;
        this.x2 = x2;
        this.y2 = y2;
    }
    
    [Tag("x")]
    public float X {
        get => x;
        set
        {
            // The guard runs before SetProperty, so the field is only written if ThrowError7
            // returns.
            if (IsShared())
                ThrowHelper.ThrowError7();
            // The field is passed by reference, so SetProperty performs the write itself rather
            // than this setter assigning it.
            ObservableModel.ObservableExtensions.SetProperty(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }
    
    [Tag("y")]
    public float Y {
        get => y;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }
    
    [Tag("x1")]
    public float X1 {
        get => x1;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref x1, value, StringDecoder2.GetString(1580336893));
        }
    }
    
    [Tag("y1")]
    public float Y1 {
        get => y1;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref y1, value, StringDecoder2.GetString(1580336884));
        }
    }
    
    [Tag("x2")]
    public float X2 {
        get => x2;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref x2, value, StringDecoder2.GetString(1580466581));
        }
    }
    
    [Tag("y2")]
    public float Y2 {
        get => y2;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            ObservableModel.ObservableExtensions.SetProperty(this, ref y2, value, StringDecoder2.GetString(1580336783));
        }
    }
    
    /// <summary>
    /// Values are read at call time; for example, after X is set to 5, the copy starts with x = 5.
    /// </summary>
    internal override object CreateInstance() =>
        new CurvetoCubicRelSegment(x, y, x1, y1, x2, y2);
    
    /// <summary>
    /// Returns this instance unchanged, with no conversion or copy.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal override CurvetoCubicRelSegment AsLineToVerticalRel() =>
        this;
}
