/*
 * A section node made of five parts: an opening and a closing renderer, a body, a header and an
 * optional footer. WriteChildren writes them in a fixed order: opening, body, closing, header,
 * then footer. The constructor is private, so instances come only from Create. The two renderers
 * are readonly after construction, while the body, header and footer can be replaced through their
 * setters. Visitors are sent to VisitStamp.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
[ComVisible(true)]
[ScopeAttribute(ElementKind.Section)]
internal sealed class DocumentSection2 : ExcludingFilterBase
{
    private NodeChain header;

    private FormulaNode body;

    private readonly ValueRenderer closing;

    private readonly ValueRenderer opening;

    private FlatTextBuilder footer;

    [SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580269526);
    }

    private DocumentSection2(Exporter a, ValueRenderer b, FormulaNode c, ValueRenderer d, NodeChain e, FlatTextBuilder f)
        : base(a)
    {
        opening = b;
        body = c;
        closing = d;
        header = e;
        footer = f;
    }

    internal static DocumentSection2 Create(Exporter a, ValueRenderer b, FormulaNode c, ValueRenderer d, NodeChain e, FlatTextBuilder f)
    {
        return new DocumentSection2(a, b, c, d, e, f);
    }

    public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 a)
    {
        a.VisitStamp(this);
    }

    protected override void WriteChildren(NotifyingTextWriter a)
    {
        opening.__na0468dedb8280cfd70f362e5(a);
        body.__na0468dedb8280cfd70f362e5(a);
        closing.__na0468dedb8280cfd70f362e5(a);
        header.__na0468dedb8280cfd70f362e5(a);
        // Only the footer may be null and is then skipped; the other four parts are written
        // without a null check.
        if (footer == null)
            return;
        footer.__na0468dedb8280cfd70f362e5(a);
    }

    public FormulaNode GetBody()
    {
        return body;
    }

    public void SetBody(FormulaNode a)
    {
        body = a;
    }

    public NodeChain GetHeader()
    {
        return header;
    }

    public void SetHeader(NodeChain a)
    {
        header = a;
    }

    public FlatTextBuilder GetFooter()
    {
        return footer;
    }

    public void SetFooter(FlatTextBuilder a)
    {
        footer = a;
    }
}
