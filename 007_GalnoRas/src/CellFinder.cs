/*
 * Finds the table cell that holds the first item's paragraph, returning null when there is no
 * first item or it has no paragraph.
 */
using ZenbeMex;
using ZenbeMex.Tables;

internal sealed class CellFinder : ResourceBase
{
	public CellFinder()
	{
	}

	public ZenbeMex.Tables.Cell GetCell()
	{
		return (ZenbeMex.Tables.Cell)this.GetNode();
	}

	public override ZenbeMex.Node GetNode()
	{
		if (base.GetCkItems().GetFirst() == null)
		{
			return null;
		}
		if (base.GetCkItems().GetFirst().GetParagraph() == null)
		{
			return null;
		}
		return base.GetCkItems().GetFirst().GetParagraph().GetAncestor(NodeType.Cell);
	}
}
