/// <summary>
/// A report element whose begin and body emit nothing; ending it only passes itself to
/// LoadBindings.
/// </summary>
internal sealed class NullNode : ReportElement {
	public override string ElementName() {
		return StringDecoder2.GetString(1580636765);
	}

	public override void EmitEnd() {
		LoadBindings(this);
	}

	public override void EmitBody(LayoutNode6 node) {
	}

	public override void EmitBegin(LayoutNode6 node) {
	}
}
