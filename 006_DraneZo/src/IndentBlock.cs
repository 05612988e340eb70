/*
 * A document node that indents its children by a fixed amount set at construction.
 */
using System;

internal sealed class IndentBlock : DocumentNode
{
	private readonly float indent;

	internal IndentBlock(float a)
	{
		indent = a;
	}

	/// <summary>
	/// Accepts only IndentSetting nodes and throws ArgumentException for anything else.
	/// ParagraphBlock relies on this when it pushes its left margin here.
	/// </summary>
	internal override void ApplyProperties(DocumentNode a)
	{
		if (!(a is IndentSetting))
		{
			throw new ArgumentException(StringTable2.GetString(734790805));
		}
		base.ApplyProperties(a);
	}

	/// <summary>
	/// Children are rendered in order between BeginIndent and EndIndent, so the writer sees a
	/// balanced pair around them.
	/// </summary>
	internal override void Render(DocumentWriter a)
	{
		a.BeginIndent(indent, GetProperties());
		foreach (DocumentNode item in this)
		{
			item.Render(a);
		}
		a.EndIndent();
	}

	/// <summary>
	/// No state of its own is added; the hyperlink and layout state pass by reference through each
	/// child in turn.
	/// </summary>
	internal override void Write(ref HyperlinkInfo a, ref LayoutState b)
	{
		foreach (DocumentNode item in this)
		{
			item.Write(ref a, ref b);
		}
	}
}
