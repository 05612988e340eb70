/// <summary>
/// A renderer that writes a document type declaration from three decoded strings, then a meta
/// element whose content formats the writer's encoding web name. It also supplies a decoded
/// namespace URI.
/// </summary>
internal sealed class WebMenuModule : ReportRenderer
{
	protected override void BeginElement()
	{
		GetWriter().WriteDocType(StringDecoder2.GetString(1580695755), StringDecoder2.GetString(1580701066), StringDecoder2.GetString(1580701113), null);
	}

	protected override void WriteHead()
	{
		string contentFormat = StringDecoder2.GetString(1580700709);
		GetWriter().StartElement(Code2.Meta)
			.SetAttribute(AttributeKind2.HttpEquiv, StringDecoder2.GetString(1580700696))
			.SetAttribute(AttributeKind2.Content, string.Format(contentFormat, GetWriter().GetEncoding().WebName))
			.EndElement();
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override string GetNamespaceUri()
	{
		return StringDecoder2.GetString(1580700799);
	}
}
