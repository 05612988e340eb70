/// <summary>
/// Builds typed wrappers over the document's object table and hands out two lazily built
/// ItemCollections. Each collection is given this factory so it can call back through
/// IFactory.CreateFilter.
/// </summary>
internal sealed class ObjectFactory:IFactory,IParser
{
	private readonly DocumentModel document;
	private ItemCollection primaryItems;
	private ItemCollection secondaryItems;
	public ObjectFactory(DocumentModel document)
	{
		this.document = document;
	}
	IKeyValueFilter IFactory.CreateFilter(ItemKind kind, int index)
	{
		return CreateObject(index, kind);
	}
	public IMappingRegistry Parse(ItemKind kind)
	{
		if (kind == 0)
		{
			if (primaryItems == null)
			{
				primaryItems = new ItemCollection(document.GetStore().GetPrimaryTable().GetEntries(), kind, this);
			}
			return primaryItems;
		}
		// Every kind other than 0 shares this one collection, which is built with the kind from
		// the first such call.
		if (secondaryItems == null)
		{
			secondaryItems = new ItemCollection(document.GetStore().GetObjectTable().GetObjectEntries(), kind, this);
		}
		return secondaryItems;
	}
	private IKeyValueFilter CreateObject(int index, ItemKind kind)
	{
		ObjectInfo info = document.GetStore().GetObjectTable().GetObjects()[index];
		// Object types 1 to 6 each map to one wrapper class, and any other type returns null.
		switch (info.GetObjectType())
		{
		case 1:
			return new StringObject(info, kind);
		case 2:
			return new NameObject(info, kind);
		case 3:
			return new NumberObject(info, kind);
		case 4:
			return new ArrayObject(info, kind);
		case 5:
			return new ReferenceObject(info, kind, this);
		case 6:
			return new IndirectObject(info, kind, this);
		}
		return null;
	}
}
