/// <summary>
/// Names itself with a fixed decoded string at construction. When rendered, it writes its own entry
/// containing its parent's identifier, owner binding, name and a constant value.
/// </summary>
internal sealed class ReportingSerializerNode : Node3
{
  public ReportingSerializerNode(RenderContext4 document, Node3 parent, PageOverlay node)
    : base(document, parent, node) => this.SetName(StringDecoder2.GetString(1580249277));

  public override void Render(StreamTableWriter writer)
  {
    // Children are emitted first, so their output precedes this node's entry.
    this.EmitChildren(writer);
    writer.WriteNode(this);
    writer.WriteBeginEntry();
    this.Write(writer);
    writer.WriteNameValue(StringDecoder2.GetString(1580291016), this.GetParent().GetIdentifier());
    this.WriteOwnerBinding(writer);
    writer.WriteNameValue(StringDecoder2.GetString(1580290198), this.GetName());
    writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
    // The entry is closed with WriteEndArray followed by WriteEnd.
    writer.WriteEndArray();
    writer.WriteEnd();
  }
}
