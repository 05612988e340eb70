/*
 * Represents a table cell. It keeps the paragraph items passed to the constructor. After one call
 * to ExtractFragments with an absorbed cell and its page, it also holds the text fragments found
 * inside that cell's rectangle. The column span comes from the cell, and the row span is always 1.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal sealed class TableCellElement2 : IDocumentWriter4, IUnitCollection
{
    private readonly List<CellItem> units;
    private DraneZo.Text.AbsorbedCell cell;
    private DraneZo.Text.TextFragmentCollection fragments;

    public TableCellElement2(List<CellItem> paragraphs)
    {
        units = paragraphs;
    }

    public DraneZo.Text.TextFragmentCollection GetFragments()
    {
        return fragments;
    }

    private void SetFragments(TextFragmentCollection value)
    {
        fragments = value;
    }

    public List<CellItem> GetUnits()
    {
        return units;
    }

    public int GetColSpan()
    {
        // Called before ExtractFragments, cell is still null, so this throws.
        return cell.ColSpan;
    }

    public int GetRowSpan()
    {
        return 1;
    }

    public void Write(IRuleVisitor a)
    {
        a.Visit(this);
    }

    public void ExtractFragments(AbsorbedCell a, Page b)
    {
        // A second call throws, so the cell and its fragments are set only once.
        if (cell != null)
            throw new InvalidOperationException("AbsorbedCell is already set.");
        cell = a;

        // The search is limited to the cell's rectangle, and the text is extracted in pure
        // formatting mode.
        var absorber = new TextFragmentAbsorber()
        {
            TextSearchOptions = new DraneZo.Text.TextSearchOptions(a.Rectangle),
            ExtractionOptions = new DraneZo.Text.TextExtractionOptions(DraneZo.Text.TextExtractionOptions.TextFormattingMode.Pure)
        };

        absorber.Visit(b);
        SetFragments(absorber.TextFragments);
    }
}
