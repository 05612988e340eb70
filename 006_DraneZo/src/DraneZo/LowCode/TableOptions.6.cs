/*
 * Options for TableGenerator: the list of requested tables and a current page position. AddTable
 * copies that position into each new builder, so InsertPageAfter or InsertPageBefore affects only
 * the tables added after the call.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class TableOptions : PdfGeneratorOptions
    {
        readonly List<TableBuilder> _userTables;
        int? _insertPage;
        /// <summary>
        /// Starts as "after", but with no page set a table is appended at the end either way.
        /// </summary>
        private bool _shift = true;

        public TableOptions()
        {
            _userTables = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTableBuilders()
        {
            return _userTables;
        }

        /// <summary>
        /// Both placement methods return this, so a chain can continue with AddTable.
        /// </summary>
        public TableOptions InsertPageAfter(int page)
        {
            _shift = true;
            _insertPage = page;
            return this;
        }

        public TableOptions InsertPageBefore(int page)
        {
            _shift = false;
            _insertPage = page;
            return this;
        }

        public TableBuilder AddTable()
        {
            var tableBuilder = new TableBuilder(this);
            tableBuilder.SetInsertPage(_insertPage);
            tableBuilder.SetInsertAfter(_shift);
            _userTables.Add(tableBuilder);
            return tableBuilder;
        }

        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
