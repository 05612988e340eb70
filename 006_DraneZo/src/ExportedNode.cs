/// <summary>
/// Builds a node from an element by storing an attribute value read through AttributeAccessor and a
/// looked-up string via inherited setters. WriteTo runs an inherited step first, then brackets its
/// output between writer.dvyu(this) and writer.dvyv(). Inside, it writes a fixed series of lines
/// and key/value pairs, adding the wrapped bpjy() line only when that value is non-empty.
/// </summary>
internal sealed class ExportedNode : IBlock {
    public ExportedNode(Element6 element, DocumentContext5 context, IBlock parent, DataTarget target) : base(context, parent, target) {
        bpjz(AttributeAccessor.cued(element, AttributeNames.nmp.dite));
        bpjx(StringTable5.Lookup(-845081573));
    }
    public override void WriteTo(AttributeWriter writer) {
        bpjl(writer);
        writer.dvyu(this);
        writer.fjjm();
        writer.fjji(StringTable5.Lookup(-845089569));
        writer.fjjm();
        writer.fjjo(StringTable5.Lookup(-845089536), StringTable5.Lookup(-845081555));
        writer.fjjn();
        if (!string.IsNullOrEmpty(bpjy())) {
            writer.fjji(StringTable5.Lookup(-845081537) + bpjy() + StringTable5.Lookup(-844758521));
        }
        bpjn(writer);
        writer.fjjo(StringTable5.Lookup(-845089502), bpjt().gqpn());
        bpkg(writer);
        writer.fjjo(StringTable5.Lookup(-845089540), bpjw());
        writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
        writer.fjjn();
        writer.dvyv();
    }
}
