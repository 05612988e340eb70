using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A class for adding new cell to the RowBuilder
    /// </summary>
	public class TableCellBuilder : TableRowBuilder
	{
		private readonly TableRowBuilder _rowBuilder;
		private readonly List<BaseParagraph> _paragraphs;

        /// <summary>
        /// The cell is built on the table builder, so AddRow on a cell adds a row to the table.
        /// AddCell is routed to the owning row.
        /// </summary>
        internal TableCellBuilder(TableRowBuilder rowBuilder) : base(rowBuilder.parentBuilder)
		{
			_rowBuilder = rowBuilder;
			_paragraphs = new List<BaseParagraph>();
		}

        internal IEnumerable<BaseParagraph> GetParagraphs()
        {
            return _paragraphs;
        }

        /// <summary>
        /// A function for adding paragrapher to the TableCellBuilder
        /// </summary>
        /// <param name="paragraph">Paragraphs to be added</param>
        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
		{
			// Paragraphs keep their order and are stored by reference. A call with no arguments
			// adds nothing, and a null array throws.
			_paragraphs.AddRange(paragraph);
			return this;
		}

        /// <summary>
        /// A function for adding extra cell to the RowBuilder
        /// </summary>
        public override TableCellBuilder AddCell()
        {
            return _rowBuilder.AddCell();
        }
    }
}
