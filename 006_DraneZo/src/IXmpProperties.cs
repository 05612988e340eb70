/// <summary>
/// XML node cursor over XMP fields that reads settings, field type and fields, tracks whether
/// anything changed, inserts fields and replaces all values.
/// </summary>
internal interface IXmpProperties : IXmlNodeCursor
{
    IXmlSettings GetSettings();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool IsModified();
    void Insert(DraneZo.XmpField newField);
    void ReplaceAllValues(string value);
}
