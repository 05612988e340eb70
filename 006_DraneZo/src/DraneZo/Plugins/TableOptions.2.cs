/*
 * Holds the table builders for TableGenerator together with a current insert position. AddTable
 * stamps each new table with that position, so InsertPageAfter and InsertPageBefore affect only
 * tables added after the call.
 */
namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> tables;
        private int? _insertIndex;
        /// <summary>
        /// No position is set until InsertPageAfter or InsertPageBefore is called, so tables added
        /// before that are appended at the end of the document.
        /// </summary>
        private bool _insertAfter = true;

        public TableOptions()
        {
            tables = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTableBuilders() { return tables; }

        public TableOptions InsertPageAfter(int page)
        {
            _insertAfter = true;
            _insertIndex = page;
            return this;
        }

        public TableOptions InsertPageBefore(int page)
        {
            _insertAfter = false;
            _insertIndex = page;
            return this;
        }

        public TableBuilder AddTable()
        {
            var newTable = new TableBuilder(this);
            newTable.SetInsertPage(_insertIndex);
            newTable.SetInsertAfter(_insertAfter);
            tables.Add(newTable);
            return newTable;
        }

        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
