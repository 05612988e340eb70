using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class for build table structure.
    /// </summary>
    public class TableBuilder
    {
        /// <summary>
        /// Shared with every row builder made from this table, so rows added through any of them
        /// end up in one table.
        /// </summary>
        private readonly List<TableRowBuilder> rows;
        /// <summary>
        /// Null means the table goes on a new page appended after the last page.
        /// </summary>
        private int? page;
        private bool isInsertAfter;

        internal TableBuilder(TableOptions tableOptions)
        {
            options = tableOptions;
            rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Shares options and the rows list. Page and insert-after are not copied and stay null and
        /// false on the copy.
        /// </summary>
        internal TableBuilder(TableBuilder tableBuilder)
        {
            options = tableBuilder.options;
            rows = tableBuilder.rows;
        }

        internal IEnumerable<TableRowBuilder> GetRows()
        {
            return rows;
        }

        internal int? GetPageIndex()
        {
            return page;
        }

        internal void SetPageIndex(int? page)
        {
            this.page = page;
        }

        internal bool GetInsertAfter()
        {
            return isInsertAfter;
        }

        internal void SetInsertAfter(bool isInsertAfter)
        {
            this.isInsertAfter = isInsertAfter;
        }

        /// <summary>
        /// Get builder for current table.
        /// </summary>
        /// <returns>Builder for current table.</returns>
        public virtual TableRowBuilder AddRow()
        {
            var row = new TableRowBuilder(this);
            rows.Add(row);
            return row;
        }

        /// <summary>
        /// Get builder for current table.
        /// </summary>
        /// <returns>Builder for current table.</returns>
        public TableBuilder AddTable()
        {
            // Starts a new table using the options' current page settings, not this builder's.
            return options.AddTable();
        }

        /// <summary>
        /// Insert page after specified page in document.
        /// </summary>
        /// <param name="page">Page number.</param>
        public TableOptions InsertPageAfter(int page)
        {
            // Changes the options, so only tables added afterwards are affected. The return value
            // is the options, not a builder.
            return options.InsertPageAfter(page);
        }

        /// <summary>
        /// Insert page before specified page in document.
        /// </summary>
        /// <param name="page">Page number.</param>
        public TableOptions InsertPageBefore(int page)
        {
            return options.InsertPageBefore(page);
        }

        /// <summary>
        /// Implicit convert to TableOptions.
        /// </summary>
        /// <param name="builder">Builder.</param>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            // Lets a fluent chain ending on a builder be passed where TableOptions is expected.
            return builder.options;
        }

        internal readonly TableOptions options;
    }
}
