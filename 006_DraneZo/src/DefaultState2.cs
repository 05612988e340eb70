/// <summary>
/// A report element whose name is a decoded string; only its end step acts, passing itself to
/// LoadBindings.
/// </summary>
internal sealed class DefaultState2 : ReportElement {
    public override string ElementName() {
        return StringDecoder2.GetString(1580694714);
    }
    public override void EmitEnd() {
        LoadBindings(this);
    }
    /// <summary>
    /// The body and begin steps ignore the node and emit nothing.
    /// </summary>
    public override void EmitBody(LayoutNode6 node) {
    }
    public override void EmitBegin(LayoutNode6 node) {
    }
}
