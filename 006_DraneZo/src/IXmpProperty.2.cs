/// <summary>
/// XMP property with namespace, field type, one or many fields, an array flag, field adding and XML
/// input.
/// </summary>
internal interface IXmpProperty : Countable
{
    IXmlContext GetNamespace();

    DraneZo.XmpFieldType GetFieldType();

    DraneZo.XmpField GetField();

    DraneZo.XmpField[] GetFields();

    bool IsArray();

    void AddField(DraneZo.XmpField newField);

    void SetXml(string xml);
}
