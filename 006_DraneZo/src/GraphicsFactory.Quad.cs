internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Corners keep the order A, B, C, D in which the shape reports them. Only the shape is
    /// null-checked, not b.
    /// </summary>
    public Quad CreateQuad(Shape a, Color2 b) {
        ArgumentGuard.NotNull(a, StringTable.Get(-1037806743));
        System.Drawing.PointF c = CreatePoint(a.GetCornerA().X, a.GetCornerA().Y);
        System.Drawing.PointF d = CreatePoint(a.GetCornerB().X, a.GetCornerB().Y);
        System.Drawing.PointF e = CreatePoint(a.GetCornerC().X, a.GetCornerC().Y);
        System.Drawing.PointF f = CreatePoint(a.GetCornerD().X, a.GetCornerD().Y);
        return new Quad(new System.Drawing.PointF[]{c, d, e, f}, b);
    }
}
