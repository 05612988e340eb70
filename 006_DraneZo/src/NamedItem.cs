/// <summary>
/// A layout group whose element name comes from a string table. Its end step loads its bindings,
/// and it keeps the painter it is given.
/// </summary>
internal sealed class NamedItem : GroupLayout {
    public override string ElementName() {
        return StringDecoder2.GetString(1580663186);
    }

    public override void EmitEnd() {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 painter) {
        Painter = painter;
    }
}
