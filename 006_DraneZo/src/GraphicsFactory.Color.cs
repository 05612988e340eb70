internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Each component is checked against the range 0 to 255 before Color2 is built.
    /// </summary>
    public Color2 CreateColor(int a, int b, int c) {
        ArgumentGuard.InRange(a, 0L, 255L, true, true, StringTable.Get(-1036684834));
        ArgumentGuard.InRange(b, 0L, 255L, true, true, StringTable.Get(-1036655672));
        ArgumentGuard.InRange(c, 0L, 255L, true, true, StringTable.Get(-1036685015));
        return new Color2(a, b, c);
    }
}
