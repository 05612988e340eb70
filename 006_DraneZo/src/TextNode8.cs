/// <summary>
/// Node of kind JsxNodeKind.Text carrying a label and a content string, both set only in the
/// constructor through private setters. ToNode always returns null without touching the enumerator,
/// so this node yields no ElementBase, and Accept passes the node to visitor.Visit.
/// </summary>
internal sealed class TextNode8 : ProcessorBase {
	private string label;
	private string content;

	public TextNode8(string label, string content)
		: base(JsxNodeKind.Text)
	{
		SetLabel(label);
		SetContent(content);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	internal string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	internal string GetContent()
	{
		return content;
	}

	private void SetContent(string value)
	{
		content = value;
	}

	internal override ElementBase ToNode(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return null;
	}

	protected internal override object Accept(IVisitor visitor)
	{
		return visitor.Visit(this);
	}
}
