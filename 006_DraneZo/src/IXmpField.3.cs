/// <summary>
/// XMP field node that validates as XML, exposes its info, type, field and children, and accepts
/// child fields and string values.
/// </summary>
internal interface IXmpField : IXmlNodeValidator {
    IResourceInfo GetInfo();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetChildren();
    bool IsArray();
    void AddChild(DraneZo.XmpField field);
    void SetValue(string value);
}
