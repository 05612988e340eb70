/*
 * Fluent builder for one table. It collects row builders and keeps the page position that
 * TableOptions captured when it created the builder. It forwards AddTable and the page-placement
 * calls back to the owning TableOptions, so a chain can move on to the next table.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class TableBuilder
    {
        readonly List<TableRowBuilder> _rows;
        int? _pageNum;
        bool _shift;
        internal readonly TableOptions options;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            _rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Used by row builders, and through them by cell builders. The new builder shares the same
        /// row list and options, so rows added through it land in the original table. The page
        /// position is not copied.
        /// </summary>
        internal TableBuilder(TableBuilder tableBuilder)
        {
            options = tableBuilder.options;
            _rows = tableBuilder._rows;
        }

        internal IEnumerable<TableRowBuilder> GetRows()
        {
            return _rows;
        }

        /// <summary>
        /// Null means no page was chosen, and TableGenerator then appends a new page after the last
        /// one.
        /// </summary>
        internal int? GetInsertPage()
        {
            return _pageNum;
        }

        internal void SetInsertPage(int? pageNum)
        {
            _pageNum = pageNum;
        }

        internal bool GetInsertAfter()
        {
            return _shift;
        }

        internal void SetInsertAfter(bool shift)
        {
            _shift = shift;
        }

        public virtual TableRowBuilder AddRow()
        {
            var row = new TableRowBuilder(this);
            _rows.Add(row);
            return row;
        }

        public TableBuilder AddTable()
        {
            return options.AddTable();
        }

        public TableOptions InsertPageAfter(int page)
        {
            return options.InsertPageAfter(page);
        }

        public TableOptions InsertPageBefore(int page)
        {
            return options.InsertPageBefore(page);
        }

        /// <summary>
        /// Lets a chain that ends on a table, row or cell builder be used wherever TableOptions is
        /// expected.
        /// </summary>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            return builder.options;
        }
    }
}
