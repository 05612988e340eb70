internal sealed partial class GraphicsFactory {
    public Container CreateFlagContainer(bool a, Glyph[] b) {
        ArgumentGuard.NotNull(b, StringTable.Get(-1037805544));
        FlagContainer c = new FlagContainer();
        // The flag is set before any child is added.
        c.SetFlag(a);
        AddChildren(b, c);
        return c;
    }
}
