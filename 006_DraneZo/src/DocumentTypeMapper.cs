/// <summary>
/// Exposes a document type node to script as eight read-only properties: public and system
/// identifiers, notation name, input and XML encodings, XML version, node name and node type. Every
/// getter reads one member of the node and passes it to ToCssValue as an object, with no null check
/// or wrapping here. That conversion therefore decides how null or non-string values appear to
/// script. RegisterHandlers binds the getters once, with null setters, and they then run for each
/// node.
/// </summary>
internal sealed class DocumentTypeMapper : StylePropertyGroupBase<DocumentTypeNode>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990690977);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990599669);
	}

	/// <summary>
	/// All eight registrations are ValueKind.ReadOnly with a null setter, so script can read these
	/// members but never assign them.
	/// </summary>
	protected override void RegisterHandlers(PropertyCollectionBase<DocumentTypeNode>.PropertyRegistrar registrar)
	{
		registrar.RegisterProperty(ResourceStrings.GetString(990684341), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetPublicId), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990684324), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetSystemId), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990690966), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetNotationName), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990683928), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetInputEncoding), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990690945), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetXmlEncoding), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990684079), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetXmlVersion), null);
		// The node-name property uses the same resource string id as ElementName, and its getter
		// is an inline lambda rather than a named method.
		registrar.RegisterProperty(ResourceStrings.GetString(990690977), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>((DocumentTypeNode node) => ToCssValue((object)node.NodeName)), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990599274), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode, CssValue>(GetNodeType), null);
	}

	private CssValue GetPublicId(DocumentTypeNode node)
	{
		return ToCssValue((object)node.PublicId);
	}

	private CssValue GetSystemId(DocumentTypeNode node)
	{
		return ToCssValue((object)node.SystemId);
	}

	private CssValue GetNotationName(DocumentTypeNode node)
	{
		return ToCssValue((object)node.NotationName);
	}

	private CssValue GetInputEncoding(DocumentTypeNode node)
	{
		return ToCssValue((object)node.InputEncoding);
	}

	private CssValue GetXmlEncoding(DocumentTypeNode node)
	{
		return ToCssValue((object)node.XmlEncoding);
	}

	private CssValue GetXmlVersion(DocumentTypeNode node)
	{
		return ToCssValue((object)node.XmlVersion);
	}

	private CssValue GetNodeName(DocumentTypeNode node)
	{
		return ToCssValue((object)node.NodeName);
	}

	private CssValue GetNodeType(DocumentTypeNode node)
	{
		return ToCssValue((object)node.NodeType);
	}
}
