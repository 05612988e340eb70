/*
 * Fills the chart's SectionInfo from a ChartSheetTree node. Load stores the tree, then LoadNode
 * maps one attribute onto a marker-style owner, collects the text of each "f" child into the
 * section's items, and turns each "pt" child into an x/y pair in the section's children. The tree
 * field is set only by Load, so LoadNode must run after it.
 */
using Aspose.Cells.Charts;


internal sealed class ChartTextLoader
{
	private ChartSheetTree tree;

	private SectionInfo section;

	internal ChartTextLoader(Chart chart)
	{
		section = chart.cbxm();
	}

	internal void Load(ChartSheetTree sheetTree, bool setLabel)
	{
		tree = sheetTree;
		LoadNode();
		if (setLabel)
		{
			section.ally = sheetTree.ajmu();
		}
	}

	private void LoadNode()
	{
		if (tree.GetNode2() == null)
		{
			return;
		}
		Node node = tree.GetNode2();
		TextAttribute attribute = node.Attributes().attk(StringTable.xjd(-301141537));
		if (attribute != null)
		{
			// An unrecognised value falls back to Automatic, the same as "auto". A missing
			// attribute leaves the owner untouched.
			switch (attribute.bcph)
			{
			case "auto":
				section.SetOwner(ChartRenderContext.Automatic);
				break;
			case "diamond":
				section.SetOwner(ChartRenderContext.Diamond);
				break;
			case "triangle":
				section.SetOwner(ChartRenderContext.Triangle);
				break;
			case "rectangle":
				section.SetOwner(ChartRenderContext.Rectangle);
				break;
			default:
				section.SetOwner(ChartRenderContext.Automatic);
				break;
			}
		}
		Node child = node.bcpq();
		while (child != null)
		{
			if (child is NamedValueNode)
			{
				NamedValueNode valueNode = (NamedValueNode)child;
				switch (valueNode.bcpg)
				{
				case "f":
				{
					string item = valueNode.GetAttributeValue(StringTable.xjd(-301377566));
					section.GetItems().Add(item);
					break;
				}
				case "pt":
					LoadPoint(valueNode);
					break;
				}
			}
			child = child.bcps();
		}
	}

	private void LoadPoint(NamedValueNode pointNode)
	{
		int[] point = new int[2];
		// When bcpn() is false the point is still recorded, as (0, 0), so the children keep one
		// entry per "pt" node.
		if (!pointNode.bcpn())
		{
			section.GetChildren().Add(point);
			return;
		}
		Node child = pointNode.bcpq();
		while (child != null)
		{
			if (child is NamedValueNode)
			{
				NamedValueNode valueNode = (NamedValueNode)child;
				switch (valueNode.bcpg)
				{
				case "x":
				{
					string xText = valueNode.GetAttributeValue(StringTable.xjd(-301377566));
					// A missing "x" or "y" child leaves that coordinate at 0.
					point[0] = EnumStringConverter.adbi(xText);
					break;
				}
				case "y":
				{
					string yText = valueNode.GetAttributeValue(StringTable.xjd(-301377566));
					point[1] = EnumStringConverter.adbi(yText);
					break;
				}
				}
			}
			child = child.bcps();
		}
		section.GetChildren().Add(point);
	}
}
