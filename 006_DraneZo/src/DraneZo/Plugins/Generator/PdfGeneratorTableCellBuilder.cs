/*
 * Builds one cell of a table row and keeps its paragraphs in the order they were added. Because it
 * derives from the row builder, a chained AddCell call returns to the owning row and a chained
 * AddRow call returns to the table.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins.Generator;

public class PdfGeneratorTableCellBuilder : PdfGeneratorTableRowBuidler
{
    private readonly PdfGeneratorTableRowBuidler _row;
    private readonly List<BaseParagraph> _content;
    internal PdfGeneratorTableCellBuilder(PdfGeneratorTableRowBuidler row) : base(row.Table)
    {
        _row = row;
        _content = new List<BaseParagraph>();
    }
        
    internal IEnumerable<BaseParagraph> GetParagraphs() => _content;
        
    public PdfGeneratorTableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
    {
        _content.AddRange(paragraph);
        return this;
    }

    /// <summary>
    /// This adds a sibling cell to the same row instead of a cell inside this cell.
    /// </summary>
    public override PdfGeneratorTableCellBuilder AddCell() => _row.AddCell();
}
