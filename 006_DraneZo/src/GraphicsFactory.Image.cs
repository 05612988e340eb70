internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Only null is rejected here. The bytes are not inspected and the size is not range-checked.
    /// </summary>
    public Image2 CreateImage(System.Drawing.PointF a, System.Drawing.SizeF b, byte[] c) {
        ArgumentGuard.NotNull(a, StringTable.Get(-1037016884));
        ArgumentGuard.NotNull(b, StringTable.Get(-1036682125));
        ArgumentGuard.NotNull(c, StringTable.Get(-1037806730));
        return new Image2(a, b, c);
    }
}
