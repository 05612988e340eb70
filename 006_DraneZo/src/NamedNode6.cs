/// <summary>
/// Renders a node by opening it on the writer, writing the stored text raw, then ending it.
/// </summary>
internal sealed class NamedNode6 : ItemBase {
    private string text;
    internal NamedNode6(RenderContext4 context, string text) : base(context) {
        this.text = text;
    }
    public override void Render(StreamTableWriter writer) {
        writer.WriteNode(this);
        writer.WriteRaw(text);
        writer.WriteEnd();
    }
}
