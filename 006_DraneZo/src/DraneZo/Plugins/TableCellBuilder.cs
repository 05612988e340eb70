using System.Collections.Generic;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Represents user-defined builder for the single <see cref="DraneZo.Cell"/>.
  /// </summary>
  public class TableCellBuilder :
  TableRowBuilder
  {
    private readonly TableRowBuilder rowBuilder;

    private readonly List<BaseParagraph>
    paragraphs;

    /// <summary>
    /// The base is built from the owning table, not the row, so AddRow on a cell adds a row to that
    /// table.
    /// </summary>
    internal TableCellBuilder(TableRowBuilder rowBuilder)
      : base(rowBuilder.table)
    {
      // Kept so that AddCell on a cell adds a sibling cell to the same row.
      this.rowBuilder = rowBuilder;
      paragraphs = new List<BaseParagraph>();
    }

    internal IEnumerable<BaseParagraph> GetParagraphs()
    {
      return paragraphs;
    }

    /// <summary>
    /// Adds a paragraphs to the table cell.
    /// </summary>
    /// <param name="paragraph">The <see cref="BaseParagraph">BaseParagraphs</see> instance to add to the <see cref="DraneZo.Cell"/>.</param>
    /// <returns>A <see cref="TableCellBuilder"/> instance.</returns>
    public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
    {
      // A null array throws ArgumentNullException. Null elements are added as they are.
      paragraphs.AddRange(paragraph);

      return this;
    }

    /// <summary>
    /// Adds a new cell to this row.
    /// </summary>
    /// <returns>A <see cref="TableCellBuilder"/> instance.</returns>
    public override TableCellBuilder AddCell()
    {
      return rowBuilder.AddCell();
    }
  }
}
