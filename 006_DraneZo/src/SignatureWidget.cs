/// <summary>
/// A report element whose public fields set the box of the text line it emits. EmitBegin selects
/// child 0 when none is selected (-1). It then builds, places and arranges a TextLine2 inside the
/// given node, adds it as a child and extends the node by the line's span. EmitEnd loads the
/// bindings.
/// </summary>
internal sealed class SignatureWidget : ReportElement {
	public int rotation;
	public int left;
	public int top;
	public int width;
	public int height;
	public int spacing;
	public SignatureWidget(ReportElement parent, StringTable10 strings, string name) : base(parent, strings, name) {
		DefaultValue = StringNormalizer.NormalizeBoolString(StringDecoder2.GetString(1580680264));
	}
	public override string ElementName() {
		return StringDecoder2.GetString(1580655656);
	}
	public override void EmitBegin(LayoutNode6 node) {
		if (SelectedChild == -1) {
			SelectedChild = 0;
		}
		TextLine2 line = new TextLine2(new SessionOptions(), node.Width, node.Height, left, spacing, top, width, height, rotation);
		line.SetRightEdge(this);
		line.SetIsMeasured(true);
		line.SetParent(node);
		line.SetStyle(node.GetStyle());
		line.OnReset();
		line.SetOffset(node.GetAbsoluteOffset());
		line.SetDepth(node.GetDepth());
		line.OnArrange();
		node.AddChild(line);
		node.AddExtent(line.GetSpanLength());
		line.SetIsArranged(true);
	}
	public override void EmitEnd() {
		LoadBindings(this);
	}
	public override void SetPainter(LayoutNode6 node) {
		Painter = node;
	}
}
