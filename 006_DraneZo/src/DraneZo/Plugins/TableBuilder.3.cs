namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    /// <summary>
    /// Builder for a table.
    /// </summary>
    public class TableBuilder
    {
        private readonly List<TableRowBuilder> _rows;

        /// <summary>
        /// Shared with every row and cell builder made from this table, so AddTable and the insert
        /// calls all reach the same options object.
        /// </summary>
        internal readonly TableOptions options;

        /// <summary>
        /// Copied from the options when the table is added; null means the table goes on a new page
        /// appended at the end.
        /// </summary>
        private int? _pageNumber;
        private bool _isAfter;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;

            _rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Used by row builders: the row list is shared by reference, not copied, and the insert
        /// page and after flag are not taken over.
        /// </summary>
        internal TableBuilder(TableBuilder builder)
        {
            options = builder.options;

            _rows = builder._rows;
        }

        internal IEnumerable<TableRowBuilder> GetRows()
        {
            return _rows;
        }

        internal int? GetInsertPage()
        {
            return _pageNumber;
        }

        internal void SetInsertPage(int? pageNumber)
        {
            _pageNumber = pageNumber;
        }

        internal bool GetInsertAfter()
        {
            return _isAfter;
        }

        internal void SetInsertAfter(bool isAfter)
        {
            _isAfter = isAfter;
        }

        /// <summary>
        /// Adds row.
        /// </summary>
        /// <returns>Row builder.</returns>
        public virtual TableRowBuilder AddRow()
        {
            var b = new TableRowBuilder(this);
            _rows.Add(b);
            return b;
        }

        /// <summary>
        /// Adds new table.
        /// </summary>
        /// <returns>Table builder.</returns>
        public TableBuilder AddTable()
        {
            // Goes through the options so the new table picks up the options' current insert
            // position.
            return options.AddTable();
        }

        /// <summary>
        /// Inserts pdf page after chosen page number and adds table.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Table options.</returns>
        public TableOptions InsertPageAfter(int page)
        {
            // Changes the position only for tables added later; this table keeps the position it
            // was given.
            return options.InsertPageAfter(page);
        }

        /// <summary>
        /// Insert pdf page before chosen page number and adds table.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Table options.</returns>
        public TableOptions InsertPageBefore(int page)
        {
            return options.InsertPageBefore(page);
        }

        /// <summary>
        /// Lets a chain of builder calls end where TableOptions is expected.
        /// </summary>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            return builder.options;
        }
    }
}
