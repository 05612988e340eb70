/*
 * Holds the text found inside one cell of a page, along with a hyperlink list given at
 * construction. Absorb stores the cell and runs a TextFragmentAbsorber limited to the cell's
 * rectangle. GetFragments then returns the fragments it found. Before Absorb, GetFragments returns
 * null and ColumnSpan throws, because the cell is unset.
 */
#nullable disable
using DraneZo;
using DraneZo.Text;
using System;
using System.Collections.Generic;

#nullable disable
internal sealed class CellContent : INotifySink, IItemSource
{
  private readonly IReadOnlyList<HyperlinkInfo> hyperlinks;
  private AbsorbedCell cell;
  private TextFragmentCollection fragments;

  public CellContent(IReadOnlyList<HyperlinkInfo> list) => this.hyperlinks = list;

  public TextFragmentCollection GetFragments() => this.fragments;

  private void SetFragments(TextFragmentCollection value) => this.fragments = value;

  public IReadOnlyList<HyperlinkInfo> __ncad49a33184f200b7fc7d660() => this.hyperlinks;

  public int ColumnSpan() => this.cell.ColSpan;

  public int RowSpan() => 1;

  public void __n8434553e4cedd6c23429b2a2(IVisitTarget visitor) => visitor.VisitLeaf(this);

  public void Absorb(AbsorbedCell value, Page page)
  {
    // A second call throws, so each instance binds to one cell only.
    if (this.cell != null)
      throw new InvalidOperationException(StringDecoder2.GetString(1581168984));
    this.cell = value;
    TextFragmentAbsorber fragmentAbsorber = new TextFragmentAbsorber()
    {
      TextSearchOptions = new TextSearchOptions(value.Rectangle),
      ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure)
    };
    // Pure formatting mode is used, and the search is limited to the cell rectangle, so only text
    // inside the cell is collected.
    fragmentAbsorber.Visit(page);
    this.SetFragments(fragmentAbsorber.TextFragments);
  }
}
