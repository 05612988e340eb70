/// <summary>
/// Graph node with a fixed name that renders its children first and then its own entry. That entry
/// records the parent's identifier, the owner binding, the node's name and a fixed type value.
/// </summary>
internal sealed class ImportNode : Node3
{
	public ImportNode(RenderContext4 context, Node3 parent, PageOverlay overlay) : base(context, parent, overlay)
	{
		this.SetName(StringDecoder2.GetString(1580249924));
	}

	public override void Render(StreamTableWriter writer)
	{
		this.EmitChildren(writer);
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		this.Write(writer);
		writer.WriteNameValue(StringDecoder2.GetString(1580291016), this.GetParent().GetIdentifier());
		this.WriteOwnerBinding(writer);
		writer.WriteNameValue(StringDecoder2.GetString(1580290198), this.GetName());
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
		writer.WriteEndArray();
		writer.WriteEnd();
	}
}
