/// <summary>
/// XMP node holder exposing node info, field type, one field or all fields, adding fields and
/// setting the namespace URI.
/// </summary>
internal interface IXmpMetadata : IXmlNodeHolder {
    IXmlNodeInfo GetNodeInfo();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool HasFields();
    void AddField(DraneZo.XmpField field);
    void SetNamespace(string namespaceUri);
}
