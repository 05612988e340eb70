/// <summary>
/// An XMP tree node that gives its parent, field type, field and fields and whether it has a value,
/// and can set its field or its value.
/// </summary>
internal interface IXmpNode : IXmlNodeWalker
{
    tsk GetParent();

    DraneZo.XmpFieldType GetFieldType();

    DraneZo.XmpField GetField();

    DraneZo.XmpField[] GetFields();

    bool HasValue();

    void SetField(DraneZo.XmpField field);

    void SetValue(string value);
}
