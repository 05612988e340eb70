using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a builder that is used for building a table with <see cref="TableGenerator"/>.
    /// </summary>
    public class TableBuilder
    {
        private readonly List<TableRowBuilder> rows;
        internal readonly TableOptions options;
        /// <summary>
        /// Null means the table page is appended after the last page. addBeforePage is true after
        /// InsertPageAfter and false after InsertPageBefore, as TableOptions sets it.
        /// </summary>
        private int? insertPageOrIndex;
        private bool addBeforePage;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            this.rows = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Used by row builders. The same rows list is shared, so rows added through a row land in
        /// this table. The insertion settings are not copied.
        /// </summary>
        internal TableBuilder(TableBuilder builder)
        {
            this.options = builder.options;
            this.rows = builder.rows;
        }

        internal IEnumerable<TableRowBuilder> GetRowBuilders() => this.rows;

        internal int? GetPageNumber() => this.insertPageOrIndex;

        internal void SetPageNumber(int? page) => this.insertPageOrIndex = page;

        internal bool IsInsertBefore() => this.addBeforePage;

        internal void SetInsertBefore(bool value) => this.addBeforePage = value;

        /// <summary>
        /// Adds a new row to the table.
        /// </summary>
        /// <returns>The added row.</returns>
        public virtual TableRowBuilder AddRow()
        {
            TableRowBuilder rowBuilder = new TableRowBuilder(this);
            this.rows.Add(rowBuilder);
            return rowBuilder;
        }

        /// <summary>
        /// Adds a new table.
        /// </summary>
        /// <returns>The added table.</returns>
        public TableBuilder AddTable()
        {
            // Starts a new table in the same options. It takes the options' current insertion
            // settings, not this table's.
            return this.options.AddTable();
        }

        /// <summary>
        /// Sets a start page for generating the table. The table will be inserted after the specified page.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Options.</returns>
        public TableOptions InsertPageAfter(int page)
        {
            // Changes only the options, so it affects tables added afterwards, not this one.
            return this.options.InsertPageAfter(page);
        }

        /// <summary>
        /// Sets a start page for generating the table. The table will be inserted before the specified page.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Options.</returns>
        public TableOptions InsertPageBefore(int page)
        {
            return this.options.InsertPageBefore(page);
        }

        /// <summary>
        /// Converts <see cref="TableBuilder"/> to <see cref="TableOptions"/>.
        /// </summary>
        /// <param name="builder">Table generator.</param>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            return builder.options;
        }
    }
}
