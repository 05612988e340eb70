/// <summary>
/// Writes a named node as a dictionary after its children, linking it to its parent by identifier.
/// </summary>
internal sealed class PdfDictionaryWriter : Node3
{
	public PdfDictionaryWriter(RenderContext4 context, Node3 parent, PageOverlay overlay)
		: base(context, parent, overlay)
	{
		SetName(StringDecoder2.GetString(1580293108));
	}

	public override void Render(StreamTableWriter writer)
	{
		// Children are emitted first, so their output comes ahead of this node's own entries.
		EmitChildren(writer);
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		Write(writer);
		// GetParent must return a node here, since its identifier is written as an entry.
		writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
		WriteOwnerBinding(writer);
		writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
		writer.WriteEndArray();
		writer.WriteEnd();
	}
}
