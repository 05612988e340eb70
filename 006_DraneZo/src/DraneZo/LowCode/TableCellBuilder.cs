using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the table cell builder. Use to add paragraphs into cell.
/// </summary>
public class TableCellBuilder : TableRowBuilder
{
    private readonly TableRowBuilder _rowBuilder;
    private readonly List<BaseParagraph> _paragraphs;

    /// <summary>
    /// The cell builder passes on the row's parent table builder, so AddRow from a cell starts a
    /// new row in the same table.
    /// </summary>
    internal TableCellBuilder(TableRowBuilder rowBuilder) : base(rowBuilder.parentBuilder)
    {
        _rowBuilder = rowBuilder;
        _paragraphs = new List<BaseParagraph>();
    }

    internal IEnumerable<BaseParagraph> GetParagraphs() => _paragraphs;

    /// <summary>
    /// Add paragraphs into cell.
    /// </summary>
    /// <param name="paragraph">Paragraphs.</param>
    /// <returns>.</returns>
    public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
    {
        // Null entries in the array are copied into the list unchecked.
        _paragraphs.AddRange(paragraph);
        return this;
    }

    /// <summary>
    /// Add new cell.
    /// </summary>
    /// <returns>.</returns>
    public override TableCellBuilder AddCell() => _rowBuilder.AddCell();
}
