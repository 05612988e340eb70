/// <summary>
/// Stores four float coordinates for a path segment whose base is built with kind 9 and a name
/// string. Each coordinate is exposed through a property bound by its lowercase name. Each setter
/// first checks eyoe(), calls ReadOnlyGuard.ckqp() when that returns true, and then passes the
/// field by reference, the new value and a per-property string to ICssNode.mdt.dese.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementAttribute]
[BindingNameAttribute("SVGPathSegCurvetoQuadraticRel")]
[ComPolicy(CompatibilityMode.Standard)]
internal sealed class QuadraticRelativeCurvetoSegment : PathSegment {
    private float x;
    private float y;
    private float x1;
    private float y1;
    /// <summary>
    /// The constructor assigns the fields directly, so neither the eyoe check nor dese runs while
    /// the segment is being built.
    /// </summary>
    internal QuadraticRelativeCurvetoSegment(float x, float y, float x1, float y1) : base(9, StringTable.amnu(-293091158)) {
        this.x = x;
        this.y = y;
        this.x1 = x1;
        this.y1 = y1;
    }
    [BindingNameAttribute("x")]
    public float X {
        get {
            return x;
        }
        set {
            // The guard call comes before the write; dese is skipped only if ckqp throws,
            // otherwise the assignment proceeds after it.
            if (eyoe()) {
                ReadOnlyGuard.ckqp();
            }
            ICssNode.mdt.dese<float>(this, ref x, value, StringTable.amnu(-293091325));
        }
    }
    [BindingNameAttribute("y")]
    public float Y {
        get {
            return y;
        }
        set {
            if (eyoe()) {
                ReadOnlyGuard.ckqp();
            }
            ICssNode.mdt.dese<float>(this, ref y, value, StringTable.amnu(-293091301));
        }
    }
    [BindingNameAttribute("x1")]
    public float X1 {
        get {
            return x1;
        }
        set {
            if (eyoe()) {
                ReadOnlyGuard.ckqp();
            }
            ICssNode.mdt.dese<float>(this, ref x1, value, StringTable.amnu(-293581609));
        }
    }
    [BindingNameAttribute("y1")]
    public float Y1 {
        get {
            return y1;
        }
        set {
            if (eyoe()) {
                ReadOnlyGuard.ckqp();
            }
            ICssNode.mdt.dese<float>(this, ref y1, value, StringTable.amnu(-293581592));
        }
    }
    /// <summary>
    /// Copies the four current field values into a new segment through the constructor, so the copy
    /// skips the setters' guard and dese path.
    /// </summary>
    internal override object Clone() {
        return new QuadraticRelativeCurvetoSegment(x, y, x1, y1);
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal override QuadraticRelativeCurvetoSegment Self() {
        return this;
    }
}
