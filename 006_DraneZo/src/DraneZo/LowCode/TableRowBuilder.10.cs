using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents builder of the row in generated table
    /// </summary>
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> _cells;
        /// <summary>
        /// The owning table. AddRow is routed here, so rows stay flat even when called on a row or
        /// cell.
        /// </summary>
        internal readonly TableBuilder table;

        /// <summary>
        /// Passing the table to the base shares its options and row list.
        /// </summary>
        internal TableRowBuilder(TableBuilder table) : base(table)
        {
            this.table = table;
            _cells = new List<TableCellBuilder>();
        }

        /// <summary>
        /// Shares the prototype's cell list, so cells added through either builder land in the same
        /// row.
        /// </summary>
        internal TableRowBuilder(TableRowBuilder prototype) : base(prototype.table)
        {
            table = prototype.table;
            _cells = prototype._cells;
        }

        /// <summary>
        /// Gets the cells of the table row
        /// </summary>
        /// <returns>Collection of the table row cells</returns>
        internal IEnumerable<TableCellBuilder> GetCells()
        {
            return _cells;
        }

        /// <summary>
        /// Adds a new cell to the current row
        /// </summary>
        /// <returns>Returns a builder for defining new cell</returns>
        public virtual TableCellBuilder AddCell()
        {
            TableCellBuilder newCell = new TableCellBuilder(this);
            _cells.Add(newCell);

            return newCell;
        }

        /// <summary>
        /// Adds a new row to the current table
        /// </summary>
        /// <returns>Returns a builder for defining new row</returns>
        public override TableRowBuilder AddRow()
        {
            // Adds the new row to the owning table rather than nesting it under this row.
            return table.AddRow();
        }
    }
}
