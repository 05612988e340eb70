/*
 * Collects the rows of one table and the page where that table should be inserted, for
 * TableGenerator to turn into a PDF table. AddRow appends rows. AddTable and the InsertPage
 * methods delegate back to the owning TableOptions, so a fluent chain can move on to the next
 * table.
 */
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.LowCode
{
    public class TableBuilder
    {
        private readonly List<TableRowBuilder> _rows;
        internal readonly TableOptions options;
        
        private int? _insertPage;
        private bool _afterPage;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            _rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// The row list is shared rather than copied, so rows added through a derived row or cell
        /// builder land in this table's list; the insert page is not carried over and stays null.
        /// </summary>
        internal TableBuilder(TableBuilder tableBuilder)
        {
            this.options = tableBuilder.options;
            this._rows = tableBuilder._rows;
        }

        internal IEnumerable<TableRowBuilder> GetRows() => _rows;
        internal int? GetPageNumber() => _insertPage;
        internal void SetPageNumber(int? value)
        {
            _insertPage = value;
        }

        internal bool GetInsertAfter() => _afterPage;
        internal void SetInsertAfter(bool value)
        {
            _afterPage = value;
        }

        public virtual TableRowBuilder AddRow()
        {
            var row = new TableRowBuilder(this);
            _rows.Add(row);
            return row;
        }

        public TableBuilder AddTable() => options.AddTable();

        public TableOptions InsertPageAfter(int page) => options.InsertPageAfter(page);
        
        public TableOptions InsertPageBefore(int page) => options.InsertPageBefore(page);

        /// <summary>
        /// Lets a fluent chain that ends on any builder be used where the TableOptions are
        /// expected.
        /// </summary>
        public static implicit operator TableOptions(TableBuilder builder) => builder.options;
    }
}
