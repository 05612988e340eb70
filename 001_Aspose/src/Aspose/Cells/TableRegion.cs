/*
 * Pairs a rectangular cell area with the ListObject it belongs to. Both intersection checks go
 * through CellArea.cblp on the stored area.
 */
#pragma warning disable 1591
namespace Aspose.Cells
{
	internal sealed class TableRegion
	{
		private CellArea area;
		private Tables.ListObject table;
		internal TableRegion(int startRow, int startColumn, int endRow, int endColumn, Tables.ListObject listObject)
		{
			area = default(CellArea);
			area.StartRow = startRow;
			area.StartColumn = startColumn;
			area.EndRow = endRow;
			area.EndColumn = endColumn;
			table = listObject;
		}
		internal CellArea GetArea()
		{
			return area;
		}
		public Tables.ListObject GetTable()
		{
			return table;
		}
		internal bool IsDetached()
		{
			// True only when the region was built with a null listObject, since table is never
			// reassigned.
			return table == null;
		}
		internal bool IntersectsArea(CellArea other)
		{
			return area.cblp(other);
		}
		internal bool IntersectsOther(TableRegion other)
		{
			return area.cblp(other.area);
		}
	}
}
