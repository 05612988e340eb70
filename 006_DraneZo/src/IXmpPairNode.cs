/// <summary>
/// Node adapter that stores xgc pairs with a schema and a read-only flag.
/// </summary>
internal interface IXmpPairNode : IXmlNodeAdapter
{
	IXmlMetadata Schema();

	pud FieldType();

	xgc Field();

	xgc[] Fields();

	bool IsReadOnly();

	void AddField(xgc pair);

	void RemoveField(string ns);
}
