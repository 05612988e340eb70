/// <summary>
/// XML node helper for an XMP field, giving parent settings, field type, one or many fields, an
/// array check, adding and renaming.
/// </summary>
interface IXmpField2 : IXmlNodeHelper {
    IXmlSettings GetParent();

    DraneZo.XmpFieldType GetFieldType();

    DraneZo.XmpField GetField();

    DraneZo.XmpField[] GetFields();

    bool IsArray();

    void AddField(DraneZo.XmpField field);

    void SetName(string name);
}
