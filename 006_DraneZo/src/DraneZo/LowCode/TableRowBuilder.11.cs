namespace DraneZo.LowCode
{
    using System.Collections.Generic;

    /// <summary>
    /// Class for build row of table.
    /// </summary>
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> cells;
        
        /// <summary>
        /// Shares the table's rows list and options. parentBuilder keeps the table so that AddRow
        /// goes there.
        /// </summary>
        internal TableRowBuilder(TableBuilder tableBuilder)
            : base(tableBuilder)
        {
            this.parentBuilder = tableBuilder;
            cells = new List<TableCellBuilder>();
        }

        /// <summary>
        /// Shares the cells list with the source row, so cells added through either one land in the
        /// same row.
        /// </summary>
        internal TableRowBuilder(TableRowBuilder rowBuilder) 
            : base(rowBuilder.parentBuilder)
        {
            parentBuilder = rowBuilder.parentBuilder;
            cells = rowBuilder.cells;
        }

        internal IEnumerable<TableCellBuilder> GetCells()
        {
            return cells;
        }

        /// <summary>
        /// Get builder for current cell.
        /// </summary>
        /// <returns>Builder for current cell.</returns>
        public virtual TableCellBuilder AddCell()
        {
            var cell = new TableCellBuilder(this);
            cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Get builder for current row.
        /// </summary>
        /// <returns>Builder for current row.</returns>
        public override TableRowBuilder AddRow()
        {
            // Adds a sibling row to the same table, not a nested one.
            return parentBuilder.AddRow();
        }

        internal readonly TableBuilder parentBuilder;
    }
}
