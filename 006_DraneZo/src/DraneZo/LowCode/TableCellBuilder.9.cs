using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents builder for defining cell to existing row of the table
    /// </summary>
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder _parentRow;
        private readonly List<BaseParagraph> _content;

        /// <summary>
        /// Built on the parent row's table, so AddRow called on a cell adds a row to the whole
        /// table.
        /// </summary>
        internal TableCellBuilder(TableRowBuilder parentRow) : base(parentRow.table)
        {
            _parentRow = parentRow;
            _content = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs()
        {
            return _content;
        }

        /// <summary>
        /// Adds a paragraph to the content of the new cell
        /// </summary>
        /// <param name="paragraph">Adding paragraph</param>
        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            // Paragraphs are kept in call order and become the cell content in that order.
            _content.AddRange(paragraph);

            return this;
        }

        /// <summary>
        /// Adds a new cell to the current row
        /// </summary>

        /// <returns>Returns a builder for defining new cell</returns>
        public override TableCellBuilder AddCell()
        {
            // Adds a sibling cell to the parent row, not a nested cell.
            return _parentRow.AddCell();
        }
    }
}
