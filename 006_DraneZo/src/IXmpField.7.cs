/// <summary>
/// XMP field with an owner list, a type, a field and child fields, a child test, and adding or
/// removing by field or by name.
/// </summary>
internal interface IXmpField : IXmlNodeHolder
{
    IXmpFieldList GetOwner();

    DraneZo.XmpFieldType GetFieldType();

    DraneZo.XmpField GetField();

    DraneZo.XmpField[] GetFields();

    bool HasChildren();

    void AddField(DraneZo.XmpField field);

    void RemoveField(string name);
}
