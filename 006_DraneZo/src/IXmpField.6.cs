/// <summary>
/// XMP field node that reports its parent, its field type and one or many fields. It accepts added
/// fields and a string value.
/// </summary>
internal interface IXmpField : IXmlNodeHolder
{
	IXmpMetadataSource GetParent();

	DraneZo.XmpFieldType GetFieldType();

	DraneZo.XmpField GetField();

	DraneZo.XmpField[] GetFields();

	bool HasFields();

	void AddField(DraneZo.XmpField field);

	void SetValue(string value);
}
