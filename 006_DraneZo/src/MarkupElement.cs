/// <summary>
/// Node that, when rendered, writes all of its children first and then its own entry. The entry
/// holds a raw prefix, the child names, the parent's identifier, the owner binding, its name and a
/// fixed value, and the array and entry are then closed in that order.
/// </summary>
internal sealed class MarkupElement : Node3
{

	public MarkupElement(RenderContext4 context, Node3 parent, PageOverlay overlay)
		: base(context, parent, overlay)
	{
		SetName(StringDecoder2.GetString(1580249879));
	}

	public override void Render(StreamTableWriter writer)
	{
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
