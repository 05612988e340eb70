/*
 * Builds one table row by collecting cell builders. It derives from TableBuilder and is built
 * through TableBuilder's copy constructor, so it shares its table's row list and options. AddRow
 * on a row, or on any of its cells, adds a sibling row to the same table instead of nesting.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
	public class TableRowBuilder : TableBuilder
	{
		private readonly List<TableCellBuilder> cells = new List<TableCellBuilder>();

		internal readonly TableBuilder parentBuilder;

		internal TableRowBuilder(TableRowBuilder tableRowBuilder) : base(tableRowBuilder.parentBuilder)
		{
			this.parentBuilder = tableRowBuilder.parentBuilder;
			// The cells list reference is shared, so both row instances add cells to one list.
			this.cells = tableRowBuilder.cells;
		}

		internal TableRowBuilder(TableBuilder tableBuilder) : base(tableBuilder)
		{
			// The cell builders and AddRow use this parent to reach the owning table.
			this.parentBuilder = tableBuilder;
		}

		public virtual TableCellBuilder AddCell()
		{
			TableCellBuilder tableCellBuilder = new TableCellBuilder(this);
			this.cells.Add(tableCellBuilder);
			return tableCellBuilder;
		}

		public override TableRowBuilder AddRow()
		{
			return this.parentBuilder.AddRow();
		}

		internal IEnumerable<TableCellBuilder> GetCells()
		{
			return this.cells;
		}
	}
}
