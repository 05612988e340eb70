/*
 * Holds the paragraphs of one table cell. Because it derives from the row builder, a chain can
 * continue with AddCell or AddRow. AddCell is sent to the owning row, so the new cell sits beside
 * this one rather than inside it.
 */
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.LowCode
{
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder _row;
        private readonly List<BaseParagraph> _paragraphs;
        
        internal TableCellBuilder(TableRowBuilder row) : base(row.parent)
        {
            _row = row;
            _paragraphs = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs() => _paragraphs;

        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            _paragraphs.AddRange(paragraph);
            return this;
        }
        
        public override TableCellBuilder AddCell() => _row.AddCell();
    }
}
