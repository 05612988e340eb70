using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a builder that is used for building a table row with <see cref="TableGenerator"/>.
    /// </summary>
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> cells;

        internal readonly TableBuilder builder;

        internal TableRowBuilder(TableBuilder builder)
            : base(builder)
        {
            // The base constructor shares the table's rows list, so this row belongs to the table
            // and can add rows to it.
            this.builder = builder;
            this.cells = new List<TableCellBuilder>();
        }

        internal TableRowBuilder(TableRowBuilder builder)
            : base(builder.builder)
        {
            this.builder = builder.builder;
            // The source row's cells list is shared, not copied.
            this.cells = builder.cells;
        }

        internal IEnumerable<TableCellBuilder> GetCells() => this.cells;

        /// <summary>
        /// Adds a new cell into the current row and returns it to the caller.
        /// </summary>
        /// <returns>The [<see cref="TableCellBuilder"/>] that represents the new cell.</returns>
        public virtual TableCellBuilder AddCell()
        {
            // The cell keeps this row, so AddCell on the cell appends to this row.
            TableCellBuilder cellBuilder = new TableCellBuilder(this);
            this.cells.Add(cellBuilder);
            return cellBuilder;
        }

        /// <summary>
        /// Adds a new row.
        /// </summary>
        /// <returns>The added row.</returns>
        public override TableRowBuilder AddRow()
        {
            // Rows are never nested; a row added from a row goes to the owning table.
            return this.builder.AddRow();
        }
    }
}
