/// <summary>
/// Builds an element whose tag name comes from the string table. Accept writes to the writer in a
/// fixed order: header, element open, common attributes, bounds, transform, identifier, one
/// constant-valued attribute, then attribute and element close.
/// </summary>
internal sealed class ElementNode : IBlock {
	public ElementNode(DocumentContext5 context, IBlock parent, DataTarget target)
		: base(context, parent, target)
	{
		SetTagName(StringTable5.Lookup(-845089502));
	}

	public override void Accept(AttributeWriter writer)
	{
		WriteHeader(writer);
		writer.BeginElement(this);
		writer.BeginAttributes();
		WriteCommonAttributes(writer);
		writer.WriteAttribute(StringTable5.Lookup(-845089502), GetBounds().ToAttributeString());
		WriteTransform(writer);
		writer.WriteAttribute(StringTable5.Lookup(-845089540), GetIdentifier());
		writer.WriteAttribute(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
		writer.EndAttributes();
		writer.EndElement();
	}
}
