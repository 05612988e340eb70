using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Context for <see cref="TableOptions"/> allowing to create chains of table cells
/// </summary>
public class TableCellBuilder : TableRowBuilder
{
    private readonly TableRowBuilder _parent;

    private readonly List<BaseParagraph> _paragraphs;

    /// <summary>
    /// Built on the owning table, so AddRow called from a cell starts a new row in that table.
    /// </summary>
    internal TableCellBuilder(TableRowBuilder parent) : base(parent.tableBuilder)
    {
        this._parent = parent;
        _paragraphs = new List<BaseParagraph>();
    }

    internal IEnumerable<BaseParagraph> GetParagraphs()
    {
        return _paragraphs;
    }

    /// <summary>
    /// Adds the specified <see cref="BaseParagraph"/> instances to the cell
    /// </summary>
    /// <param name="paragraph"><see cref="BaseParagraph"/>s instance to add to the cell</param>
    /// <returns><see cref="TableCellBuilder"/></returns>
    public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
    {
        // Keeps call order; an empty call adds nothing.
        _paragraphs.AddRange(paragraph);
        return this;
    }

    /// <summary>
    /// Adds a new cell with the specified text
    /// </summary>
    /// <returns><see cref="TableCellBuilder"/></returns>
    public override TableCellBuilder AddCell()
    {
        // Appends to the owning row, so cells stay siblings rather than nesting.
        return _parent.AddCell();
    }
}
