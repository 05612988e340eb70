internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Only the array is null-checked, so an empty array or a null colour still reaches Path2.
    /// </summary>
    public Path2 CreatePath(System.Drawing.PointF[] a, Color2 b) {
        ArgumentGuard.NotNull(a, StringTable.Get(-1037011120));
        return new Path2(a, b);
    }
}
