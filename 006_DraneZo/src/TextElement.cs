/*
 * Holds a text buffer, an index range into it and a label. Its formatted value is the buffer's
 * text over that range, which it writes as its children. Visitors receive the node through
 * VisitOption. Instances are created only through Create, and all three fields are set once in the
 * private constructor.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Option)]
internal sealed class TextElement : RenderProcessorBase
{
	private TextBuffer source;

	private IndexRange target;

	private string label;

	private TextElement(Exporter exporter, TextBuffer source, IndexRange target, string label)
		: base(exporter)
	{
		SetSource(source);
		SetTarget(target);
		SetLabel(label);
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268927);
	}

	public TextBuffer GetSource()
	{
		return source;
	}

	private void SetSource(TextBuffer value)
	{
		source = value;
	}

	public IndexRange GetTarget()
	{
		return target;
	}

	private void SetTarget(IndexRange value)
	{
		target = value;
	}

	public string GetFormattedValue()
	{
		// The text is read from the buffer on every call, so later changes to the buffer show up
		// in the output.
		return GetSource().GetText(GetTarget());
	}

	public string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	internal static TextElement Create(Exporter exporter, TextBuffer source, IndexRange target, string label)
	{
		return new TextElement(exporter, source, target, label);
	}

	public override void Accept(NodeVisitor7 visitor)
	{
		visitor.VisitOption(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		writer.Write(GetFormattedValue());
	}
}
