/*
 * Builds one table row in the fluent chain and, by deriving from TableBuilder, lets a caller keep
 * adding rows or tables from a row. The base copy constructor shares the parent's options and row
 * list, while each row owns its own cell list.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Table Row Builder
    /// </summary>
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> _tableCellBuilders;
        internal readonly TableBuilder table;

        internal TableRowBuilder(TableBuilder tableBuilder) : base(tableBuilder)
        {
            table = tableBuilder;
            _tableCellBuilders = new List<TableCellBuilder>();
        }

        internal TableRowBuilder(TableRowBuilder tableRowBuilder) : base(tableRowBuilder.table)
        {
            table = tableRowBuilder.table;
            _tableCellBuilders = tableRowBuilder._tableCellBuilders;
        }

        internal IEnumerable<TableCellBuilder> GetCells()
        {
            return _tableCellBuilders;
        }

        /// <summary>
        /// Adds table cell to the table row collection
        /// </summary>
        public virtual TableCellBuilder AddCell()
        {
            // Each new cell is built from this row, so calling AddCell on that cell comes back
            // here and adds a sibling cell.
            TableCellBuilder cellBuilder = new TableCellBuilder(this);
            _tableCellBuilders.Add(cellBuilder);
            return cellBuilder;
        }

        #region Overrides of TableBuilder

        /// <summary>
        /// Adds table row to the table collection
        /// </summary>
        public override TableRowBuilder AddRow()
        {
            // Delegates to the owning table, so the new row records that table, not this row, as
            // its parent.
            return table.AddRow();
        }

        #endregion
    }
}
