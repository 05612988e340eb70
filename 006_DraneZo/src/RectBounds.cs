/// <summary>
/// A rectangle value exposed to scripts under the DOM name "Rect". Its four PrimitiveValue edges
/// are set once by the internal constructor and are read only through getters that carry their DOM
/// names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("Rect")]
[Priority(PriorityLevel.High)]
internal sealed class RectBounds : BrushBase4 {
    private readonly PrimitiveValue top;
    private readonly PrimitiveValue right;
    private readonly PrimitiveValue bottom;
    private readonly PrimitiveValue left;
    /// <summary>
    /// Arguments go in top, right, bottom, left order; passing them in another order silently swaps
    /// the edges.
    /// </summary>
    internal RectBounds(PrimitiveValue top, PrimitiveValue right, PrimitiveValue bottom, PrimitiveValue left) {
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.left = left;
    }
    [DomName("top")]
    public PrimitiveValue Top {
        get {
            return top;
        }
    }
    [DomName("right")]
    public PrimitiveValue Right {
        get {
            return right;
        }
    }
    [DomName("bottom")]
    public PrimitiveValue Bottom {
        get {
            return bottom;
        }
    }
    [DomName("left")]
    public PrimitiveValue Left {
        get {
            return left;
        }
    }
}
