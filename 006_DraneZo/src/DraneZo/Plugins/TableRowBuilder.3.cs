/*
 * Builds one table row. It shares the owning table's options and row list, and keeps its own list
 * of cell builders, which configurePages later reads through GetCells.
 */
namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    /// <summary>
    /// Builder for a table row.
    /// </summary>
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> _cells;

        internal readonly TableBuilder parentTable;

        /// <summary>
        /// Using the table's sharing constructor gives the row the same options and row list as its
        /// table. TableCellBuilder also calls this constructor with its row's table, so each cell
        /// gets its own empty cell list.
        /// </summary>
        internal TableRowBuilder(TableBuilder parentBuilder)
            : base(parentBuilder)
        {
            parentTable = parentBuilder;

            _cells = new List<TableCellBuilder>();
        }

        internal TableRowBuilder(TableRowBuilder rowBuilder)
            : base(rowBuilder.parentTable)
        {
            parentTable = rowBuilder.parentTable;
            _cells = rowBuilder._cells;
        }

        internal IEnumerable<TableCellBuilder> GetCells()
        {
            return _cells;
        }

        /// <summary>
        /// Adds cell.
        /// </summary>
        /// <returns>Cell builder.</returns>
        public virtual TableCellBuilder AddCell()
        {
            var b = new TableCellBuilder(this);
            _cells.Add(b);
            return b;
        }

        /// <summary>
        /// Adds another row.
        /// </summary>
        /// <returns>Row builder.</returns>
        public override TableRowBuilder AddRow()
        {
            // Delegates to the owning table, so calling AddRow from a row adds a sibling row
            // rather than a nested one.
            return parentTable.AddRow();
        }
    }
}
