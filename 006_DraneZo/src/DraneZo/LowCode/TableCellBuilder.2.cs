/*
 * Builds one table cell by collecting paragraphs. It derives from TableRowBuilder and is built
 * from its row's parent table, so AddRow on a cell starts a new row in that table, and AddCell
 * adds a sibling cell to the same row.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
	public class TableCellBuilder : TableRowBuilder
	{
		private readonly TableRowBuilder parentRow;

		private readonly List<BaseParagraph> paragraphs = new List<BaseParagraph>();

		internal TableCellBuilder(TableRowBuilder tableRowBuilder) : base(tableRowBuilder.parentBuilder)
		{
			this.parentRow = tableRowBuilder;
		}

		public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
		{
			// The paragraphs are kept in call order; AddTables later copies them into the cell in
			// this same order.
			this.paragraphs.AddRange(paragraph);
			return this;
		}

		public override TableCellBuilder AddCell()
		{
			// The call goes to the stored row, so the new cell is a sibling and not a cell nested
			// in this one.
			return this.parentRow.AddCell();
		}

		internal IEnumerable<BaseParagraph> GetParagraphs()
		{
			return this.paragraphs;
		}
	}
}
