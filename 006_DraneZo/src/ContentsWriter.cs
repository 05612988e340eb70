/// <summary>
/// Writes one object to a StreamTableWriter as a dictionary whose subtype follows the font's kind.
/// Its entries draw on the font name, the font's width pairs and the identifier of an
/// AttributeWriter2 built over the same context and font. That attribute object is rendered right
/// after this one.
/// </summary>
internal sealed class ContentsWriter : ItemBase
{
	private readonly PdfFontWriter fontWriter;

	private readonly AttributeWriter2 attributeWriter;

	internal ContentsWriter(RenderContext4 context, PdfFontWriter font)
		: base(context)
	{
		fontWriter = font;
		attributeWriter = new AttributeWriter2(context, font);
	}

	public override void Render(StreamTableWriter writer)
	{
		// The encryptor is chosen from FindNode before the node header and any entries are
		// written.
		writer.SetEncryptor(FindNode());
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293411));
		writer.WriteNameValue(StringDecoder2.GetString(1580293431), GetSubtype());
		writer.WriteNameValue(StringDecoder2.GetString(1580293572), string.Format(StringDecoder2.GetString(1580293588), fontWriter.Name()));
		writer.WriteNameValue(StringDecoder2.GetString(1580293609), StringDecoder2.GetString(1580293626));
		// Refers to the attribute object only by its identifier; the object itself is written at
		// the end of Render.
		writer.WriteNameValue(StringDecoder2.GetString(1580293514), attributeWriter.GetIdentifier());
		writer.WriteNameInteger(StringDecoder2.GetString(1580293520), 1000);
		// Width pairs are built for 1000, the same number written in the integer entry just above.
		writer.WriteNameArray(StringDecoder2.GetString(1580293546), fontWriter.BuildWidthPairs(1000));
		writer.WriteRaw(StringDecoder2.GetString(1580293565));
		writer.WriteBeginEntry();
		writer.WriteTextString(StringDecoder2.GetString(1580293195), StringDecoder2.GetString(1580293211), true);
		writer.WriteTextString(StringDecoder2.GetString(1580293224), StringDecoder2.GetString(1580293240), true);
		writer.WriteNameInteger(StringDecoder2.GetString(1580293132), 0);
		writer.WriteEndArray();
		writer.WriteEndArray();
		writer.WriteEnd();
		attributeWriter.Render(writer);
	}

	private string GetSubtype()
	{
		// Standard and Character share one subtype name. Any kind other than the three listed
		// throws, after the entries before the subtype have already been written.
		return fontWriter.GetKind() switch
		{
			FontKind.Standard => StringDecoder2.GetString(1580293150), 
			FontKind.Character => StringDecoder2.GetString(1580293150), 
			FontKind.IdentityH => StringDecoder2.GetString(1580293162), 
			_ => throw new System.InvalidOperationException(StringDecoder2.GetString(1580293174)), 
		};
	}
}
