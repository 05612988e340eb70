/// <summary>
/// Named node that, when rendered, emits its children first, then writes its own entry: child
/// names, parent identifier, owner binding, its name and a fixed value, before closing the array
/// and the entry.
/// </summary>
internal sealed class XmlElementWriter : Node3
{
	public XmlElementWriter(RenderContext4 context, Node3 parent)
		: base(context, parent, null)
	{
		SetName(StringDecoder2.GetString(1580250388));
	}

	public override void Render(StreamTableWriter writer)
	{
		EmitChildren(writer);
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		writer.WriteRaw(StringDecoder2.GetString(1580290662));
		CollectChildNames().cmcg(writer);
		writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
		WriteOwnerBinding(writer);
		writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
		writer.WriteEndArray();
		writer.WriteEnd();
	}
}
