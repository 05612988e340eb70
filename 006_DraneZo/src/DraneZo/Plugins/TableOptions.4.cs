using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// An options of the <see cref="TableGenerator"/> plug-in.
    /// </summary>
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> tables;
        /// <summary>
        /// These are the current insertion settings, copied into each table when AddTable runs.
        /// Changing them later leaves existing tables unchanged.
        /// </summary>
        private int? insertPageOrIndex;
        /// <summary>
        /// True is the after case: InsertPageAfter sets it, InsertPageBefore clears it, and
        /// TableGenerator adds one to the page index when it is set.
        /// </summary>
        private bool addBeforePage = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableOptions"/> class.
        /// </summary>
        public TableOptions()
        {
            this.tables = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTableBuilders() => this.tables;

        /// <summary>
        /// Sets a start page for generating the table. The table will be inserted after the specified page.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Options itself.</returns>
        public TableOptions InsertPageAfter(int page)
        {
            this.addBeforePage = true;
            this.insertPageOrIndex = page;
            return this;
        }

        /// <summary>
        /// Sets a start page for generating the table. The table will be inserted before the specified page.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Options itself.</returns>
        public TableOptions InsertPageBefore(int page)
        {
            this.addBeforePage = false;
            this.insertPageOrIndex = page;
            return this;
        }

        /// <summary>
        /// Add table.
        /// </summary>
        /// <returns>New table builder.</returns>
        public TableBuilder AddTable()
        {
            var tableBuilder = new TableBuilder(this);
            // A null page means the table page is appended at the end of the document.
            tableBuilder.SetPageNumber(this.insertPageOrIndex);
            tableBuilder.SetInsertBefore(this.addBeforePage);

            this.tables.Add(tableBuilder);
            return tableBuilder;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TableOptions"/> class.
        /// </summary>
        /// <returns>Table generator options.</returns>
        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
