using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Table options
    /// </summary>
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> _tableBuilders;
        private int? _page;
        /// <summary>
        /// With no InsertPage call, page stays null and AddTable yields a table appended as a new
        /// last page.
        /// </summary>
        private bool _isInserAfter = true;

        /// <summary>
        /// Creates a new instance of TableOptions
        /// </summary>
        public TableOptions()
        {
            _tableBuilders = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTables()
        {
            return _tableBuilders;
        }

        /// <summary>
        /// Appends table to the specified page
        /// </summary>
        public TableOptions InsertPageAfter(int page)
        {
            // Applies only to tables added after this call; the page is not validated here but
            // against the page count when the tables are generated.
            _isInserAfter = true;
            _page = page;
            return this;
        }

        /// <summary>
        /// Appends table to the specified page
        /// </summary>
        public TableOptions InsertPageBefore(int page)
        {
            _isInserAfter = false;
            _page = page;
            return this;
        }

        /// <summary>
        /// Adds another table to the builder
        /// Note: Table can be appended to the defined page only
        /// </summary>
        public TableBuilder AddTable()
        {
            // Copies the current page and direction into the new builder, so later InsertPage
            // calls do not move it.
            TableBuilder builder = new TableBuilder(this);
            builder.SetPageNumber(_page);
            builder.SetInsertAfter(_isInserAfter);
            _tableBuilders.Add(builder);
            return builder;
        }

        /// <summary>
        /// Creates a new instance of TableOptions
        /// </summary>
        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
