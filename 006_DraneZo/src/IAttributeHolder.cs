/// <summary>
/// Page element that exposes attributes, a font builder, and a string value that can be read and
/// written.
/// </summary>
internal interface IAttributeHolder : IPageElement2
{
    AttributeSet GetAttributes();
    FontBuilder GetFontBuilder();
    string GetValue();
    void SetValue(string value);
}
