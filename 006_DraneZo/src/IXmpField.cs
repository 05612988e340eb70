/// <summary>
/// XML node holder for XmpField data with a field type, one or many fields, an add method and a
/// name setter.
/// </summary>
internal interface IXmpField : IXmlNodeHolder
{
	INamespaceResolver GetValue();

	DraneZo.XmpFieldType GetFieldType();

	DraneZo.XmpField GetField();

	DraneZo.XmpField[] GetFields();

	bool HasField();

	void AddField(DraneZo.XmpField field);

	void SetName(string name);
}
