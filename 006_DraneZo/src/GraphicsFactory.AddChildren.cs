internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Every item is checked for null before the first Add, so a bad array leaves the container
    /// unchanged. An empty array adds nothing.
    /// </summary>
    private static void AddChildren(Glyph[] a, Container b) {
        object[] c = a;
        ArgumentGuard.NoNullItems(c, StringTable.Get(-1037805544));
        foreach (Glyph f in a) {
            b.Add(f);
        }
    }
}
