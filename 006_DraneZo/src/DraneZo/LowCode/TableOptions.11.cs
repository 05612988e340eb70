namespace DraneZo.LowCode
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents type of options for table generator plugin.
    /// </summary>
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> tables;
        /// <summary>
        /// Stays null until InsertPageAfter or InsertPageBefore is called, so earlier tables are
        /// appended at the end.
        /// </summary>
        private int? page;
        /// <summary>
        /// Only matters once a page is set.
        /// </summary>
        private bool isInsertAfter = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableOptions"/> 
        /// class instance.
        /// </summary>
        public TableOptions()
        {
            tables = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetBuilders()
        {
            return tables;
        }

        /// <summary>
        /// Insert page after specified page in document.
        /// </summary>
        /// <param name="page">Page number.</param>
        public TableOptions InsertPageAfter(int page)
        {
            // Sticky: every table added after this call uses the same page until it is changed.
            // Tables added earlier keep their values.
            isInsertAfter = true;
            this.page = page;

            return this;
        }

        /// <summary>
        /// Insert page before specified page in document.
        /// </summary>
        /// <param name="page">Page number.</param>
        public TableOptions InsertPageBefore(int page)
        {
            isInsertAfter = false;
            this.page = page;

            return this;
        }

        /// <summary>
        /// Get builder for table.
        /// </summary>
        /// <returns>Builder for table.</returns>
        public TableBuilder AddTable()
        {
            // Copies the current position into the builder. After InsertPageAfter(2), two AddTable
            // calls give two new pages, at 3 and 4.
            var builder = new TableBuilder(this);
            builder.SetPageIndex(page);
            builder.SetInsertAfter(isInsertAfter);

            tables.Add(builder);
            return builder;
        }

        /// <summary>
        /// Create new table options.
        /// </summary>
        /// <returns>Created table options.</returns>
        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
