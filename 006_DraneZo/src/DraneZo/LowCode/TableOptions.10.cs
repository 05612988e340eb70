using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Contains options for <see cref="TableGenerator"/> class.
    /// </summary>
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> _tables;
        private int? _pageNumber;
        /// <summary>
        /// True means "after". With no page set, new tables are appended.
        /// </summary>
        private bool _insertOperationType = true;

        public TableOptions()
        {
            _tables = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTables()
        {
            return _tables;
        }

        /// <summary>
        /// Changes insertion pagination to append new table into file after specified page
        /// </summary>
        /// <param name="page">Current table will be inserted after this page</param>
        /// <returns>Table builder with specific OptionsProperties</returns>
        public TableOptions InsertPageAfter(int page)
        {
            // Affects only tables added later. Tables already added keep their own page and
            // direction.
            _insertOperationType = true;
            _pageNumber = page;
            return this;
        }

        /// <summary>
        /// Changes insertion pagination to append new table into file before specified page
        /// </summary>
        /// <param name="page">Current table will be inserted before this page</param>
        /// <returns>Table builder with specific OptionsProperties</returns>
        public TableOptions InsertPageBefore(int page)
        {
            _insertOperationType = false;
            _pageNumber = page;
            return this;
        }

        /// <summary>
        /// Adds a new table to the operation options
        /// </summary>
        /// <returns>Table builder for building new table</returns>
        public TableBuilder AddTable()
        {
            // The builder copies the position now, so later InsertPage calls do not move this
            // table.
            var builder = new TableBuilder(this);

            builder.SetInsertPage(_pageNumber);
            builder.SetInsertAfter(_insertOperationType);
            _tables.Add(builder);
            return builder;
        }

        /// <summary>
        /// Creates a new instance of <see cref="TableOptions"/>
        /// </summary>
        /// <returns>New instance of <see cref="TableOptions"/></returns>
        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
