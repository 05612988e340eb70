internal sealed partial class GraphicsFactory {
    public Container CreateEmptyContainer(Glyph[] a) {
        ArgumentGuard.NotNull(a, StringTable.Get(-1036708670));
        // The container starts with no children, and the caller's glyphs are added afterwards one
        // by one.
        EmptyContainer b = new EmptyContainer(System.Array.Empty<Glyph>());
        AddChildren(a, b);
        return b;
    }
}
