/*
 * Composite HTML comparison node that wraps a DOM node. The constructor only forwards the node to
 * its base, leaving the HTML, style and class text fields unset.
 */
using System.Collections.Generic;
using Aspose.Html.Dom;
using GalnoRas.Comparison.Html.Node;
using GalnoRas.Comparison.Options;
internal sealed class HtmlComparisonNode2 : ComparisonHtmlCompositeNode, lh, IChangeTarget, IChangeCollection, System.Collections.IEnumerable, IHtmlElement, IChangeVisitor
{
    private string htmlText;
    private string styleText;
    private string classText;
    internal HtmlComparisonNode2(Node node) : base(node)
    {
    }
}
