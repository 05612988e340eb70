using System.Collections.Generic;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents a fluent interface for building <see cref="BaseParagraph"/>.
	/// </summary>
	public class TableCellBuilder : TableRowBuilder
	{
		private readonly TableRowBuilder builder;
		private readonly List<BaseParagraph> paragraphs;

		/// <summary>
		/// Passing the table builder makes AddRow on a cell start a new row of the same table.
		/// </summary>
		internal TableCellBuilder(TableRowBuilder builder) : base(builder.parentBuilder)
		{
			this.builder = builder;
			paragraphs = new List<BaseParagraph>();
		}
		internal IEnumerable<BaseParagraph> GetParagraphs() => paragraphs;

		/// <summary>
		/// Adds the specified paragraphs to the end of the paragraphs collection.
		/// </summary>
		/// <param name="paragraph">Paragraphs of the table.</param>
		/// <returns>The <see cref="TableCellBuilder"/>.</returns>
		public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
		{
			// A null array passed in place of the params list throws; the paragraphs keep their
			// order, and the same instance may be added more than once.
			paragraphs.AddRange(paragraph);
			return this;
		}

		/// <summary>
		/// Adds the new cell.
		/// </summary>
		/// <returns>The <see cref="TableCellBuilder"/>.</returns>
		public override TableCellBuilder AddCell() => builder.AddCell();
	}
}
