using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents builder for defining multiple tables and adding it to specific PDF document
    /// </summary>
    public class TableBuilder
    {
        /// <summary>
        /// Row and cell builders derive from this class and share this list through the prototype
        /// constructor. Rows added through any of them land in the same table.
        /// </summary>
        private readonly List<TableRowBuilder> _rows;
        internal readonly TableOptions options;
        /// <summary>
        /// Copied from the options when the table is added. Null means append after the last page.
        /// </summary>
        private int? _pageNumber;
        private bool _insertAfter;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            _rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Shares the prototype's options and row list instead of copying them. Page number and
        /// direction keep their defaults.
        /// </summary>
        internal TableBuilder(TableBuilder prototype)
        {
            options = prototype.options;
            _rows = prototype._rows;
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
            return _insertAfter;
        }

        internal void SetInsertAfter(bool insertAfter)
        {
            _insertAfter = insertAfter;
        }
        
        /// <summary>
        /// Adds a new row to table
        /// </summary>
        /// <returns>Returns a builder for defining new row</returns>
        public virtual TableRowBuilder AddRow()
        {
            TableRowBuilder newRow = new TableRowBuilder(this);
            _rows.Add(newRow);

            return newRow;
        }

        /// <summary>
        /// Adds another table to the current table builder
        /// </summary>
        /// <returns>Returns a builder for defining new table</returns>
        public TableBuilder AddTable()
        {
            // Goes through the options, so the new table takes whatever insert position was last
            // set there.
            return options.AddTable();
        }
        
        /// <summary>
        /// Changes insertion pagination to append new table into file after specified page
        /// </summary>
        /// <param name="page">Current table will be inserted after this page</param>
        /// <returns>Table builder with specific OptionsProperties</returns>
        public TableOptions InsertPageAfter(int page)
        {
            // Changes the options, not this table. Only tables added afterwards use the new
            // position.
            return options.InsertPageAfter(page);
        }

        /// <summary>
        /// Changes insertion pagination to append new table into file before specified page
        /// </summary>
        /// <param name="page">Current table will be inserted before this page</param>
        /// <returns>Table builder with specific OptionsProperties</returns>
        public TableOptions InsertPageBefore(int page)
        {
            return options.InsertPageBefore(page);
        }

        /// <summary>
        /// Lets a chain of builder calls be passed wherever TableOptions is expected.
        /// </summary>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            return builder.options;
        }
    }
}
