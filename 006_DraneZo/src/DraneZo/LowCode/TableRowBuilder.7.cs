using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A class defines the row ot the table
    /// </summary>
    public class TableRowBuilder : TableBuilder
	{
		private readonly List<TableCellBuilder> _cells;
		internal readonly TableBuilder parentBuilder;

		/// <summary>
		/// The base copy constructor shares the table's row list. AddRow is routed to the parent,
		/// so rows never nest.
		/// </summary>
		internal TableRowBuilder(TableBuilder tableOptions) : base(tableOptions)
		{
			parentBuilder = tableOptions;
			_cells = new List<TableCellBuilder>();
		}

		/// <summary>
		/// Shares the cell list of the given row rather than copying it.
		/// </summary>
		internal TableRowBuilder(TableRowBuilder rowOptions) : base(rowOptions.parentBuilder)
		{
			parentBuilder = rowOptions.parentBuilder;
			_cells = rowOptions._cells;
		}

		internal IEnumerable<TableCellBuilder> GetCells()
		{
			return _cells;
		}

        /// <summary>
        /// A function for adding cell to Table Row
        /// </summary>
        public virtual TableCellBuilder AddCell()
		{
			// Each new cell points back to this row, so its AddCell adds a sibling here.
			var newCell = new TableCellBuilder(this);
			_cells.Add(newCell);

			return newCell;
		}

        /// <summary>
        /// A function for adding row to the table
        /// </summary>
        public override TableRowBuilder AddRow()
        {
            return parentBuilder.AddRow();
        }
    }
}
