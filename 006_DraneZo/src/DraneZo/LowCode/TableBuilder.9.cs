using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Collects the rows of one table. Start page and insert side are copied from TableOptions when
    /// the table is added.
    /// </summary>
    public class TableBuilder
    {
        private readonly List<TableRowBuilder> rows;

        internal readonly TableOptions options;

        private int? insertPageNumber;

        private bool insertAfter;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Shares the row list with the source builder, so rows added through either builder appear
        /// in both. Start page and insert side are not copied and start unset and false.
        /// </summary>
        internal TableBuilder(TableBuilder builder)
        {
            options = builder.options;
            rows = builder.rows;
        }

        internal IEnumerable<TableRowBuilder> GetRows() => rows;

        internal int? GetStartPage() => insertPageNumber;

        internal void SetStartPage(int? pageNumber)
        {
            insertPageNumber = pageNumber;
        }

        internal bool IsInsertAfter() => insertAfter;

        internal void SetInsertAfter(bool isAfter)
        {
            insertAfter = isAfter;
        }

        /// <summary>
        /// Adds a row to the table.
        /// </summary>
        /// <return><see cref="TableRowBuilder"/> instance representing row added</return>
        public virtual TableRowBuilder AddRow()
        {
            var rowBuilder = new TableRowBuilder(this);
            rows.Add(rowBuilder);

            return rowBuilder;
        }

        /// <summary>
        /// Adds a separated table to the same document.
        /// </summary>
        /// <returns><see cref="TableBuilder"/> instance representing table added.</returns>
        public TableBuilder AddTable()
        {
            return options.AddTable();
        }

        /// <summary>
        /// Sets page on which new table will be generated.
        /// </summary>
        /// <param name="page">Target page which will be used for table generation.</param>
        /// <returns><see cref="TableOptions"/> instance representing current table which will be placed into document at desired page.</returns>
        public TableOptions InsertPageAfter(int page)
        {
            return options.InsertPageAfter(page);
        }

        public TableOptions InsertPageBefore(int page)
        {
            return options.InsertPageBefore(page);
        }

        /// <summary>
        /// Lets a chain that ends on a builder be used where TableOptions is expected.
        /// </summary>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            return builder.options;
        }
    }
}
