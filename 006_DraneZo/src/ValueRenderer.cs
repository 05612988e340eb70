/*
 * Renders the text that a TextBuffer holds for one IndexRange. Render returns it directly, and
 * WriteChildren writes it as this node's child content. Instances come only from Create because
 * the constructor is private, and the private setters keep style and formatter fixed from outside.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Text)]
internal sealed class ValueRenderer : TreeNode18
{
	private IndexRange style;

	private TextBuffer formatter;

	private ValueRenderer(Exporter exporter, TextBuffer buffer, IndexRange range)
		: base(exporter)
	{
		SetStyle(range);
		SetFormatter(buffer);
	}

	[SpecialName]
	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580267527);
	}

	public IndexRange GetStyle()
	{
		return style;
	}

	private void SetStyle(IndexRange value)
	{
		style = value;
	}

	public TextBuffer GetFormatter()
	{
		return formatter;
	}

	private void SetFormatter(TextBuffer value)
	{
		formatter = value;
	}

	public string Render()
	{
		return GetFormatter().GetText(GetStyle());
	}

	internal static ValueRenderer Create(Exporter exporter, TextBuffer buffer, IndexRange range)
	{
		ValueRenderer result = new ValueRenderer(exporter, buffer, range);

		return result;
	}

	public string RenderToString()
	{
		string result = default(string);
		using StringWriter stringWriter = new StringWriter();
		WriteTo(stringWriter);
		result = stringWriter.ToString();
		return result;
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		writer.Write(GetFormatter().GetText(GetStyle()));
	}
}
