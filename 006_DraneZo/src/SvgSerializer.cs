/// <summary>
/// Serializer node that renders into a StreamTableWriter. Its children are emitted first, then one
/// entry for itself holding the parent's identifier, the owner binding, its name and a fixed value,
/// closed by end-array and end calls.
/// </summary>
internal sealed class SvgSerializer : Node3 {
    public SvgSerializer(RenderContext4 context, Node3 parent, PageOverlay overlay) : base(context, parent, overlay) {
        SetName(StringDecoder2.GetString(1580249256));
    }
    public override void Render(StreamTableWriter writer) {
        EmitChildren(writer);
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        Write(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
