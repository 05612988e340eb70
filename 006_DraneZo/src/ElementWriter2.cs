/// <summary>
/// Writes an element's record into a StreamTableWriter, children first so that their records come
/// before this one. The node's own entry holds the parent's identifier, an optional mapped
/// attribute, the owner binding, the node name and a fixed name/value pair.
/// </summary>
internal sealed class ElementWriter2 : Node3
{
	private readonly Element6 element;

	public ElementWriter2(Element6 element, RenderContext4 context, Node3 parent, PageOverlay overlay)
		: base(context, parent, overlay)
	{
		this.element = element;
		SetName(StringDecoder2.GetString(1580249950));
	}

	public override void Render(StreamTableWriter writer)
	{
		EmitChildren(writer);
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		Write(writer);
		writer.WriteNameInteger(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
		WriteMappedAttribute(writer);
		WriteOwnerBinding(writer);
		writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
		writer.WriteEndArray();
		writer.WriteEnd();
	}

	/// <summary>
	/// Writes nothing if there is no element, or if the attribute under CatalogKey094 is missing or
	/// empty. Otherwise a case-insensitive match against two known values picks one of two output
	/// values for the same key. Any other value writes nothing.
	/// </summary>
	private void WriteMappedAttribute(StreamTableWriter writer)
	{
		if (element == null)
		{
			return;
		}
		string text = null;
		if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey094))
		{
			text = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey094);
		}
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		if (text.Equals(StringDecoder2.GetString(1580719166), System.StringComparison.OrdinalIgnoreCase))
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580290293), StringDecoder2.GetString(1580249936));
		}
		else if (text.Equals(StringDecoder2.GetString(1580689186), System.StringComparison.OrdinalIgnoreCase))
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580290293), StringDecoder2.GetString(1580249968));
		}
	}
}
