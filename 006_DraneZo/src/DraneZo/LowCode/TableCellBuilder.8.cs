/*
 * Builds one table cell by collecting paragraphs that TableGenerator later copies into the cell,
 * in the order they were added. It derives from the row builder and keeps a link to its owning
 * row, so calling AddCell on a cell adds a sibling cell to that row rather than nesting one.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder tableRowBuilder;

        private readonly List<BaseParagraph> paragraphs;

        internal TableCellBuilder(TableRowBuilder builder) : base(builder.parentBuilder)
        {
            tableRowBuilder = builder;
            paragraphs = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs() => paragraphs;

        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            paragraphs.AddRange(paragraph);

            return this;
        }

        /// <summary>
        /// Adds a cell to the row.
        /// </summary>
        /// <return><see cref="TableCellBuilder"/> instance representing cell created within table</return>
        public override TableCellBuilder AddCell()
        {
            return tableRowBuilder.AddCell();
        }
    }
}
