using System.Collections.Generic;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents a fluent interface for building <see cref="BaseParagraph"/>.
	/// </summary>
	public class TableRowBuilder : TableBuilder
	{
		private readonly List<TableCellBuilder> cells;
		internal readonly TableBuilder parentBuilder;

		/// <summary>
		/// Sharing the table builder's rows list lets AddRow here append a sibling row to the same
		/// table.
		/// </summary>
		internal TableRowBuilder(TableBuilder builder) : base(builder)
		{
			this.parentBuilder = builder;
			cells = new List<TableCellBuilder>();
		}

		/// <summary>
		/// Shares the cells list of the given row, so cells added through either builder end up in
		/// one row.
		/// </summary>
		internal TableRowBuilder(TableRowBuilder builder) : base(builder.parentBuilder)
		{
			this.parentBuilder = builder.parentBuilder;
			cells = builder.cells;
		}

		internal IEnumerable<TableCellBuilder> GetCells() => cells;

		/// <summary>
		/// Adds row.
		/// </summary>
		/// <returns>The <see cref="TableRowBuilder"/>.</returns>
		public override TableRowBuilder AddRow() => parentBuilder.AddRow();

		/// <summary>
		/// Adds the new cell.
		/// </summary>
		/// <returns>The <see cref="TableCellBuilder"/>.</returns>
		public virtual TableCellBuilder AddCell()
		{
			// Cells are rendered left to right in the order they are added.
			var cell = new TableCellBuilder(this);
			cells.Add(cell);
			return cell;
		}
	}
}
