/*
 * Builder for one table cell that collects paragraphs. It derives from the row builder, so a
 * fluent chain can still reach AddRow, AddTable and page placement.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder _parentRowBuilder;
        readonly List<BaseParagraph> _paragraphs;

        internal TableCellBuilder(TableRowBuilder tableRowBuilder)
            : base(tableRowBuilder.parentBuilder)
        {
            _parentRowBuilder = tableRowBuilder;
            _paragraphs = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs()
        {
            return _paragraphs;
        }

        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            _paragraphs.AddRange(paragraph);
            return this;
        }

        /// <summary>
        /// Goes to the parent row, so consecutive AddCell calls add sibling cells to one row
        /// instead of nesting them.
        /// </summary>
        public override TableCellBuilder AddCell()
        {
            return _parentRowBuilder.AddCell();
        }
    }
}
