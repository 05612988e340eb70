/*
 * Collects the rows of one table for TableGenerator and records the page position the table is
 * inserted at, which TableOptions.AddTable copies in when it creates the table. Row and cell
 * builders derive from this class and share its rows list, so rows added through any of them land
 * in the same table. AddTable and the InsertPage methods forward to the owning TableOptions so
 * that a fluent chain can continue.
 */
namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    public class TableBuilder
    {
        private readonly List<TableRowBuilder> rows;
        internal readonly TableOptions options;
        private int? _insertIndex;
        private bool _insertAfter;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Shares the rows list and the options rather than copying them; the insert position is
        /// not carried over.
        /// </summary>
        internal TableBuilder(TableBuilder builder)
        {
            options = builder.options;
            rows = builder.rows;
        }

        internal IEnumerable<TableRowBuilder> GetRows() { return rows; }

        internal int? GetInsertPage() { return _insertIndex; }

        internal void SetInsertPage(int? index) { _insertIndex = index; }

        internal bool GetInsertAfter() { return _insertAfter; }

        internal void SetInsertAfter(bool insertAfter) { _insertAfter = insertAfter; }

        public virtual TableRowBuilder AddRow()
        {
            var newRow = new TableRowBuilder(this);
            rows.Add(newRow);
            return newRow;
        }

        public TableBuilder AddTable()
        {
            return options.AddTable();
        }

        public TableOptions InsertPageAfter(int page)
        {
            return (TableOptions)this.options.InsertPageAfter(page);
        }

        public TableOptions InsertPageBefore(int page)
        {
            return (TableOptions)this.options.InsertPageBefore(page);
        }

        public static implicit operator TableOptions(TableBuilder builder)
        {
            return builder.options;
        }
    }
}
