/*
 * Layout entity that exposes its node as a Paragraph and its SpecialCharacterField items as a
 * sequence.
 */
using ZenbeMex;
using ZenbeMex.Tables;

internal sealed class ParagraphLocator : LayoutEntity
{
	public ParagraphLocator()
	{
	}

	public ZenbeMex.Paragraph GetParagraph()
	{
		return (ZenbeMex.Paragraph)base.GetNode();
	}

	public ItemSequence<SpecialCharacterField> GetParagraphNodes()
	{
		return this.GetItems<SpecialCharacterField>();
	}
}
