internal sealed partial class GraphicsFactory {
    /// <summary>
    /// b must not be null, but an empty string passes.
    /// </summary>
    public Text2 CreateText(System.Drawing.PointF a, string b) {
        ArgumentGuard.NotNull(a, StringTable.Get(-1037016884));
        ArgumentGuard.NotNull(b, StringTable.Get(-1036702532));
        return new Text2(a, b);
    }
}
