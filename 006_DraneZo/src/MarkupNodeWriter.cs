/// <summary>
/// Writes this node to a StreamTableWriter as one entry holding a raw token, its children's names,
/// its parent's identifier, an owner binding, its name and a fixed name-value pair.
/// </summary>
internal sealed class MarkupNodeWriter : Node3
{
    public MarkupNodeWriter(RenderContext4 context, Node3 parent, PageOverlay overlay) : base(context, parent, overlay)
    {
        SetName(StringDecoder2.GetString(1580249521));
    }

    public override void Render(StreamTableWriter writer)
    {
        // Children are emitted before this node's own entry begins, so their output comes first in
        // the stream.
        EmitChildren(writer);
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        writer.WriteRaw(StringDecoder2.GetString(1580290662));
        CollectChildNames().WriteTo(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
