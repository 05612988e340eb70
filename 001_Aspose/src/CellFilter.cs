/*
 * Tests tree-node entries against a name: Matches reads the entry at an index into a reused
 * buffer, resolves it through Cell.cbjx with the cells, and passes the result to the name's nlr.
 */
using Aspose.Cells;

internal sealed class CellFilter : IMatcher
{
	[FieldFlag]
	private Cells cells;

	private CellRecord4 buffer;

	[FieldFlag]
	private CellRecord4 current;

	[FieldFlag]
	private IComparableName name;

	internal CellFilter(Cells cellsSource, IComparableName nameToMatch)
	{
		cells = cellsSource;
		name = nameToMatch;
		buffer = new CellRecord4();
		current = buffer;
	}

	public bool Matches(TreeNode node, int index)
	{
		current = node.ReadValueAt(index, buffer, 7);
		return name.nlr(Cell.cbjx(cells, node, current));
	}
}
