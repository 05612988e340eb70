/*
 * Matches a row when the column at the given index reports ValueKind5.Error.
 */
using Aspose.Cells;

internal sealed class CellTypeFilter : RowIndexBase
{
	internal CellTypeFilter(Cells c, RowCollection e)
		: base(c, e)
	{
	}

	protected override bool MatchesRow(TreeNode c, int e)
	{
		return c.GetColumn(e) == ValueKind5.Error;
	}
}
