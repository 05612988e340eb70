/*
 * Writes markup nodes as text. Open and close tags put the element's prefix and a separator before
 * the tag name, unless the prefix is null or equals one string-table value. Text buffers are
 * copied character by character into a single string.
 */
using System;
using System.Text;

internal sealed class MarkupTextWriter : HtmlWriterBase
{
	protected override void WriteOpenTag(MarkupNode node)
	{
		GetWriter().Write('<');
		// Every node passed here must be a NamedElement, or the cast throws InvalidCastException.
		string text = ((NamedElement)node).Prefix();
		if (text != null && text != StringTable.Get(-74710737))
		{
			GetWriter().Write(text);
			GetWriter().Write(StringTable.Get(-74886994));
		}
		GetWriter().Write(node.TagName());
		GetWriter().Write('>');
	}

	protected override void WriteCloseTag(MarkupNode node)
	{
		GetWriter().Write('<');
		GetWriter().Write('/');
		string text = ((NamedElement)node).Prefix();
		if (text != null && text != StringTable.Get(-74710737))
		{
			GetWriter().Write(text);
			GetWriter().Write(StringTable.Get(-74886994));
		}
		GetWriter().Write(node.TagName());
		GetWriter().Write('>');
	}

	protected override void WriteBuffer(TextSegment text)
	{
		CharBuffer buffer = text.Buffer.Slice(0, text.Buffer.Length());
		buffer.SetPosition(0);
		// The builder is sized to the buffer length up front, so appending every character does
		// not force it to grow.
		StringBuilder stringBuilder = new StringBuilder(buffer.Length());
		int length = buffer.Length();
		for (int i = 0; i < length; i++)
		{
			stringBuilder.Append(buffer.CharAt(i));
		}
		GetWriter().Write(stringBuilder.ToString());
	}

	protected override void WriteText(string value)
	{
		GetWriter().Write(value);
	}
}
