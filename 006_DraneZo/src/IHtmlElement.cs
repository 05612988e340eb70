/// <summary>
/// Element contract that is also a list node, PDF object and keyed source. It pairs getters and
/// setters for a key, listener, value, names and stream handle, exposes attribute, child, style,
/// property and class maps, and can load from a stream handle or byte array, refresh, set a named
/// attribute or select.
/// </summary>
internal interface IHtmlElement : IListNode, IPdfObject, IKeyedSource
{
	IAttributeMap3 GetAttributes();

	INamedNode GetKey();

	void SetKey(INamedNode key);

	ISegmentCollection GetLayout();

	IEventListener2 GetListener();

	void SetListener(IEventListener2 listener);

	IAttributeMap3 GetChildren();

	INodeList3 GetName();

	IPdfObject GetValue3();

	void SetValue(IPdfObject value);

	IAttributeMap3 GetStyles();

	IMetadataDictionary GetSelection();

	IAttributeMap GetLocation();

	IAttributeMap3 GetProperties();

	IListNode GetParent4();

	IPropertyCollection GetNames();

	void SetNames(IPropertyCollection names);

	IStreamHandle GetHandle();

	void SetHandle(IStreamHandle handle);

	IContext GetContext();

	IAttributeMap3 GetClasses();

	void Load(IStreamHandle handle, bool force);

	void Load(byte[] data, bool force);

	object GetTag();

	void Refresh();

	void SetAttribute(string name, IPdfObject value);

	IMetadataDictionary Select(bool all);
}
