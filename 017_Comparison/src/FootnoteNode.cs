/*
 * Comparison node built from a footnote. The base receives the footnote first, then the node
 * records the footnote's type as text and a footnote style built from the same footnote.
 */
using System.Collections.Generic;
using ZenbeMex.Notes;
using GalnoRas.Comparison.Common.Exceptions;
using GalnoRas.Comparison.Words.Styles;
internal sealed partial class FootnoteNode : CompositeNodeGroup, gn, IComposite, IComparable, System.Collections.IEnumerable
{
    private string footnoteType;
    private string text;
    private ComparisonStyleBase style;
    internal FootnoteNode(Footnote footnote) : base(footnote)
    {
        this.SetFootnoteType(footnote.FootnoteType.ToString());
        this.SetStyle(new ComparisonFootNoteStyle(footnote));
    }
}
