/*
 * Exposes a ValueRenderer as a media element for export: instances come only from Create, visitors
 * dispatch to VisitMedia, and child content is produced by the wrapped renderer writing straight
 * to the output writer.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Media)]
internal sealed class ProxyAdapter : ExcludingFilterBase
{
    private readonly ValueRenderer renderer;

    private ProxyAdapter(Exporter exporter, ValueRenderer renderer) : base(exporter)
    {
        this.renderer = renderer;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580254615);
    }

    internal static ProxyAdapter Create(Exporter exporter, ValueRenderer renderer)
    {
        return new ProxyAdapter(exporter, renderer);
    }

    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitMedia(this);
    }

    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        renderer.WriteTo(writer);
    }
}
