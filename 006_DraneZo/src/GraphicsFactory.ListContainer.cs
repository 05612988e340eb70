internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Children are added in array order, and an empty array gives an empty list.
    /// </summary>
    public Container CreateListContainer(Glyph[] a) {
        ArgumentGuard.NotNull(a, StringTable.Get(-1037805544));
        ListContainer b = new ListContainer();
        AddChildren(a, b);
        return b;
    }
}
