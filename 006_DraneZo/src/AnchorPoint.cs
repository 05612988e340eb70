/// <summary>
/// Pairs a GraphicsPath2 with a PointF offset, and either part can be replaced through its setter;
/// the path is held by reference and the offset by value, with no validation.
/// </summary>
internal sealed class AnchorPoint {
    private GraphicsPath2 anchor;
    private System.Drawing.PointF offset;
    internal AnchorPoint(GraphicsPath2 anchor, System.Drawing.PointF offset) {
        this.anchor = anchor;
        this.offset = offset;
    }
    internal GraphicsPath2 GetAnchor() => anchor;
    internal void SetAnchor(GraphicsPath2 anchor) {
        this.anchor = anchor;
    }
    internal System.Drawing.PointF GetOffset() => offset;
    internal void SetOffset(System.Drawing.PointF offset) {
        this.offset = offset;
    }
}
