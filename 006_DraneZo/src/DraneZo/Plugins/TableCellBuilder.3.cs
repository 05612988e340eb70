namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    /// <summary>
    /// Builder for a table cell.
    /// </summary>
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder _parentRow;

        private readonly List<BaseParagraph> _paragraphses;

        /// <summary>
        /// The base gets the row's owning table, so the inherited row list is that table's own.
        /// </summary>
        internal TableCellBuilder(TableRowBuilder parentRow)
            : base(parentRow.parentTable)
        {
            _parentRow = parentRow;

            _paragraphses = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs()
        {
            return _paragraphses;
        }

        /// <summary>
        /// Adds paragraph.
        /// </summary>
        /// <param name="paragraph">Params of paragraph.</param>
        /// <returns>Cell builder.</returns>
        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            // Appends in argument order; the paragraphs go into the generated cell in that same
            // order.
            _paragraphses.AddRange(paragraph);
            return this;
        }

        /// <summary>
        /// Adds cell.
        /// </summary>
        /// <returns>Cell builder.</returns>
        public override TableCellBuilder AddCell()
        {
            // Adds a sibling cell to the parent row, not a nested one, so chained AddCell calls
            // keep filling one row.
            return _parentRow.AddCell();
        }
    }
}
