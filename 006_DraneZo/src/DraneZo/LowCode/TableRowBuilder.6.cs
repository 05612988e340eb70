/*
 * Builder for one table row that collects cell builders. It inherits from TableBuilder and shares
 * that table's row list, so a chain can keep adding rows or tables.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class TableRowBuilder : TableBuilder
    {
        readonly List<TableCellBuilder> _cells;
        internal readonly TableBuilder parentBuilder;

        /// <summary>
        /// parentBuilder is the table builder, and base(parentBuilder) makes this row share that
        /// table's row list.
        /// </summary>
        internal TableRowBuilder(TableBuilder parentBuilder)
            : base(parentBuilder)
        {
            this.parentBuilder = parentBuilder;
            _cells = new List<TableCellBuilder>();
        }

        /// <summary>
        /// Shares the same cell list and parent table, so cells added through the copy belong to
        /// the original row.
        /// </summary>
        internal TableRowBuilder(TableRowBuilder tableRowBuilder)
            : base(tableRowBuilder.parentBuilder)
        {
            parentBuilder = tableRowBuilder.parentBuilder;
            _cells = tableRowBuilder._cells;
        }

        internal IEnumerable<TableCellBuilder> GetCells()
        {
            return _cells;
        }

        public virtual TableCellBuilder AddCell()
        {
            var cell = new TableCellBuilder(this);
            _cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Goes to the owning table, so AddRow from a row or a cell adds a sibling row instead of a
        /// nested one.
        /// </summary>
        public override TableRowBuilder AddRow()
        {
            return parentBuilder.AddRow();
        }
    }
}
