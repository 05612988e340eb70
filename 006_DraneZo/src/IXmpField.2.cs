/// <summary>
/// Extends an XML node wrapper with owner, field type, required flag and field and value setters.
/// </summary>
internal interface IXmpField : IXmlNodeWrapper
{
    IFormContext GetOwner();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool IsRequired();
    void SetField(DraneZo.XmpField field);
    void SetValue(string value);
}
