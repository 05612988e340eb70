using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Table Builder
    /// </summary>
    public class TableBuilder
    {
        private readonly List<TableRowBuilder> _tableRowBuilders;
        internal readonly TableOptions options;

        private int? _page;
        private bool _inserAfter;

        internal TableBuilder(TableOptions options)
        {
            this.options = options;
            _tableRowBuilders = new List<TableRowBuilder>();
        }

        /// <summary>
        /// Shares options and the row list by reference, so rows added through a derived builder
        /// land in the owning table; page and insert-after are not copied and stay null and false.
        /// </summary>
        internal TableBuilder(TableBuilder option)
        {
            options = option.options;
            _tableRowBuilders = option._tableRowBuilders;
        }

        internal IEnumerable<TableRowBuilder> GetRows()
        {
            return _tableRowBuilders;
        }

        internal int? GetPageNumber()
        {
            return _page;
        }

        internal void SetPageNumber(int? value)
        {
            _page = value;
        }

        internal bool IsInsertingAfter()
        {
            return _inserAfter;
        }

        internal void SetInsertAfter(bool value)
        {
            _inserAfter = value;
        }

        /// <summary>
        /// Adds table row to the table collection
        /// </summary>
        public virtual TableRowBuilder AddRow()
        {
            // Rows keep the order in which they are added; each row builder is bound to this
            // table.
            TableRowBuilder rowBuilder = new TableRowBuilder(this);
            _tableRowBuilders.Add(rowBuilder);
            return rowBuilder;
        }

        /// <summary>
        /// Adds another table to the builder
        /// Note: Table can be appended to the defined page only
        /// </summary>
        public TableBuilder AddTable()
        {
            // The new table takes the position last set on the shared options, not this builder's
            // position.
            return options.AddTable();
        }

        /// <summary>
        /// Appends table to the specified page
        /// </summary>
        public TableOptions InsertPageAfter(int page)
        {
            // Changes the position on the shared options and affects only tables added later; this
            // table keeps the position it got when it was added.
            return options.InsertPageAfter(page);
        }

        /// <summary>
        /// Appends table to the specified page
        /// </summary>
        public TableOptions InsertPageBefore(int page)
        {
            return options.InsertPageBefore(page);
        }

        /// <summary>
        /// Converts TableBuilder to the corresponded TableParameters object
        /// </summary>
        /// <param name="builder"></param>
        public static implicit operator TableOptions(TableBuilder builder)
        {
            // Returns the shared options so a chain can end on TableOptions; a null builder throws
            // NullReferenceException.
            return builder.options;
        }
    }

    /// <summary>
    /// Represents Table Cell Builder
    /// </summary>
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder _parentRow;
        private readonly List<BaseParagraph> _container;

        /// <summary>
        /// The row's owning table is passed on, so a cell reaches the same table as its row.
        /// </summary>
        internal TableCellBuilder(TableRowBuilder parentRow) : base(parentRow.table)
        {
            _parentRow = parentRow;
            _container = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs()
        {
            return _container;
        }

        /// <summary>
        /// Form's the cell content
        /// </summary>
        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            // Paragraphs are appended in call order; a call with no arguments adds nothing, and an
            // explicit null array throws ArgumentNullException.
            _container.AddRange(paragraph);
            return this;
        }

        #region Overrides of TableRowBuilder

        /// <summary>
        /// Adds cell to the table
        /// </summary>
        public override TableCellBuilder AddCell()
        {
            // Calling AddCell on a cell adds a sibling cell to the parent row instead of nesting.
            return _parentRow.AddCell();
        }

        #endregion
    }
}
