using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class for build cell of table.
    /// </summary>
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder rowBuilder;
        private readonly List<BaseParagraph> paragraphs;

        /// <summary>
        /// The base is built from the table builder, so the cell shares that table's rows and
        /// AddRow adds to that table.
        /// </summary>
        internal TableCellBuilder(TableRowBuilder rowBuilder)
            : base(rowBuilder.parentBuilder)
        {
            this.rowBuilder = rowBuilder;

            paragraphs = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs()
        {
            return paragraphs;
        }

        /// <summary>
        /// Add paragraphs to cell.
        /// </summary>
        /// <param name="paragraph">Paragraphs that can be added to the cell.</param>
        /// <returns>Builder for current cell.</returns>
        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            // An empty call adds nothing. A null array makes AddRange throw ArgumentNullException.
            paragraphs.AddRange(paragraph);
            return this;
        }

        /// <summary>
        /// Get builder for current cell.
        /// </summary>
        /// <returns>Builder for current cell.</returns>
        public override TableCellBuilder AddCell()
        {
            // Adds a sibling cell to the same row, not a nested one.
            return rowBuilder.AddCell();
        }
    }
}
