/*
 * A document node for a paragraph: it renders its children between BeginParagraph and
 * EndParagraph, and hands its alignment and left margin to an enclosing indent block.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ParagraphBlock : DocumentNode
{
	internal override void Write(ref HyperlinkInfo a, ref LayoutState b)
	{
		foreach (DocumentNode item in this)
		{
			item.Write(ref a, ref b);
		}
	}

	/// <summary>
	/// The target must be an IndentBlock, or ArgumentException is thrown. Horizontal alignment is
	/// copied onto the target's properties whenever it is present.
	/// </summary>
	internal override void ApplyProperties(DocumentNode a)
	{
		if (!(a is IndentBlock))
		{
			throw new ArgumentException(StringTable2.GetString(734790706));
		}
		if (GetProperties().Contains(ElementProperty.HorizontalAlignment))
		{
			a.GetProperties().Set(ElementProperty.HorizontalAlignment, GetProperties()[ElementProperty.HorizontalAlignment]);
		}
		if (!GetProperties().Contains(ElementProperty.LeftMargin))
		{
			base.ApplyProperties(a);
			return;
		}
		// Only a non-zero margin creates an indent. For example, a LeftMargin of 12 sends a new
		// IndentSetting(12, false) to the block, whose own ApplyProperties accepts only
		// IndentSetting. A margin of 0 skips this step.
		float num = (float)GetProperties()[ElementProperty.LeftMargin];
		if (num != 0f)
		{
			a.ApplyProperties(new IndentSetting(num, false));
		}
		base.ApplyProperties(a);
	}

	internal override void Render(DocumentWriter a)
	{
		a.BeginParagraph(GetProperties());
		foreach (DocumentNode item in this)
		{
			item.Render(a);
		}
		a.EndParagraph();
	}
}
