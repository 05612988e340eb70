internal sealed partial class GraphicsFactory {
    /// <summary>
    /// A null array fails before the group exists, and null items fail inside AddChildren.
    /// </summary>
    public Group CreateGroup(float a, float b, Glyph[] c) {
        ArgumentGuard.NotNull(c, StringTable.Get(-1037805544));
        Group d = new Group(a, b);
        AddChildren(c, d);
        return d;
    }
}
