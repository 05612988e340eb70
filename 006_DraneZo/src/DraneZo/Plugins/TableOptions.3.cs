namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    /// <summary>
    /// Options for table generation.
    /// </summary>
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> _builders;

        /// <summary>
        /// Stays null until InsertPageAfter or InsertPageBefore is called, so tables added before
        /// that are appended at the end.
        /// </summary>
        private int? _pageNumber;
        /// <summary>
        /// Defaults to after; it only matters once a page number is set.
        /// </summary>
        private bool _isAfter = true;

        public TableOptions()
        {
            _builders = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTableBuilders()
        {
            return _builders;
        }

        /// <summary>
        /// Inserts pdf page after chosen page number and adds table.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Table options.</returns>
        public TableOptions InsertPageAfter(int page)
        {
            _isAfter = true;
            _pageNumber = page;
            return this;
        }

        /// <summary>
        /// Inserts pdf page before chosen page number and adds table.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Table options.</returns>
        public TableOptions InsertPageBefore(int page)
        {
            _isAfter = false;
            _pageNumber = page;
            return this;
        }

        /// <summary>
        /// Adds new table.
        /// </summary>
        /// <returns>Table builder.</returns>
        public TableBuilder AddTable()
        {
            // The current position is copied into the builder, so a later insert call affects only
            // tables added afterwards.
            var builder = new TableBuilder(this);
            builder.SetInsertPage(_pageNumber);
            builder.SetInsertAfter(_isAfter);
            _builders.Add(builder);
            return builder;
        }

        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
