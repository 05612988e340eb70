/// <summary>
/// An XML-backed XMP property that exposes its schema, field type, one or many fields and an array
/// flag, with setters for fields and values.
/// </summary>
internal interface IXmpProperty : IXmlNodeHolder {
    IXmlNamespaceSource GetSchema();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool IsArray();
    void AddField(DraneZo.XmpField field);
    void SetValue(string value);
}
