/*
 * Builds one table row as a list of cell builders. Its base part shares the parent table's rows
 * list, and AddRow is sent to the parent table, so chained AddRow calls add sibling rows.
 */
namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> cells;
        internal readonly TableBuilder parentTable;

        internal TableRowBuilder(TableBuilder builder) : base(builder)
        {
            parentTable = builder;
            cells = new List<TableCellBuilder>();
        }

        /// <summary>
        /// Shares the given row's cells list instead of creating a new one.
        /// </summary>
        internal TableRowBuilder(TableRowBuilder builder) : base(builder.parentTable)
        {
            parentTable = builder.parentTable;
            cells = builder.cells;
        }

        internal IEnumerable<TableCellBuilder> GetCells() { return cells; }

        public virtual TableCellBuilder AddCell()
        {
            var cell = new TableCellBuilder(this);
            cells.Add(cell);
            return cell;
        }

        public override TableRowBuilder AddRow()
        {
            return parentTable.AddRow();
        }
    }
}
