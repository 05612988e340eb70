/*
 * Builds one table cell as a list of paragraphs. Its base is constructed from the parent table,
 * and AddCell is sent back to the row that created the cell, so chained AddCell calls add sibling
 * cells to that row instead of nesting them.
 */
namespace DraneZo.Plugins
{
    using System.Collections.Generic;

    public class TableCellBuilder: TableRowBuilder
    {
        private readonly TableRowBuilder insertRowBuilder;        
        private readonly List<BaseParagraph> paragraphs;

        internal TableCellBuilder(TableRowBuilder builder) : base(builder.parentTable)
        {
            insertRowBuilder = builder;
            paragraphs = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs() { return paragraphs; }

        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            paragraphs.AddRange(paragraph);
            return this;
        }

        public override TableCellBuilder AddCell()
        {
            return insertRowBuilder.AddCell();
        }
    }
}
