/*
 * Matches a tree node's column only when it holds a string whose text satisfies the stored
 * IComparableName.
 */
using System;

internal sealed class LinkedRecordFilter : IMatcher
{
	private IComparableName name;

	internal LinkedRecordFilter(IComparableName value)
	{
		name = value;
	}

	public bool Matches(TreeNode node, int index)
	{
		// The kind check guards the CellText cast below.
		if (node.GetColumn(index) != ValueKind5.String)
		{
			return false;
		}
		return name.IsMatch(((CellText)node.GetItem(index)).Text);
	}
}
