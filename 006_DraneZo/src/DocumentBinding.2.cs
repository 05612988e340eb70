/// <summary>
/// Exposes document operations to scripts as three methods: two element-creation calls and a lookup
/// by id. Each one reads positional arguments from the CssValue array, calls the document, and
/// returns either null or the element wrapped with the current context. Arguments are taken by
/// explicit cast from GetObject, so a wrong type throws InvalidCastException and an array that is
/// too short throws IndexOutOfRangeException.
/// </summary>
internal sealed class DocumentBinding : StylePropertyGroupBase<Document>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990684592);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<Document>.PropertyRegistrar builder)
	{
		builder.AddMethod(ResourceStrings.GetString(990684584), new MethodDelegate<Document, CssValue[], CssValue>(CallCreateElementNS));
		builder.AddMethod(ResourceStrings.GetString(990684545), new MethodDelegate<Document, CssValue[], CssValue>(CallCreateElementNSFromType));
		// The id lookup is registered as an inline delegate that reads only args[0] and wraps a
		// found element with the current context.
		builder.AddMethod(ResourceStrings.GetString(990684670), new MethodDelegate<Document, CssValue[], CssValue>(delegate(Document doc, CssValue[] args)
		{
			string id = (string)args[0].GetObject();
			FormInfo element = doc.GetElementById(id);
			if (element == null)
			{
				return null;
			}
			return CollectionWrapperFactory.Wrap(element, GetContext()).CreateResult();
		}));
	}
	private CssValue CallCreateElementNS(Document doc, CssValue[] args)
	{
		// Expects at least three arguments, all strings: the namespace, the name, and a third
		// string that is passed through to CreateElementNS.
		string nameSpaceURI = (string)args[0].GetObject();
		string name = (string)args[1].GetObject();
		string expr = (string)args[2].GetObject();
		FormInfo element = doc.CreateElementNS(nameSpaceURI, name, expr);
		if (element == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(element, GetContext()).CreateResult();
	}
	private CssValue CallCreateElementNSFromType(Document doc, CssValue[] args)
	{
		string nameSpaceURI = (string)args[0].GetObject();
		string name = (string)args[1].GetObject();
		// Unlike the previous method, the third argument must hold a DocumentTypeNode3 rather than
		// a string.
		DocumentTypeNode3 documentType = (DocumentTypeNode3)args[2].GetObject();
		FormInfo element = doc.CreateElementNSFromType(nameSpaceURI, name, documentType);
		if (element == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(element, GetContext()).CreateResult();
	}
	private CssValue CallGetElementById(Document doc, CssValue[] args)
	{
		string id = (string)args[0].GetObject();
		FormInfo element = doc.GetElementById(id);
		if (element == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(element, GetContext()).CreateResult();
	}
}
