/// <summary>
/// Element node contract on top of IDomNode. It covers prefix, local name and base URI, an empty
/// flag, attributes, children and their count, per-index characters, a value and text content, and
/// Normalize.
/// </summary>
internal interface IElementNode : IDomNode
{
    bool IsEmpty4();
    void SetEmpty(bool value);
    string GetPrefix2();
    string GetLocalName();
    string GetBaseUri2();
    char GetCharAt(int index);
    bool HasIndex(int index);
    ITextFormatter GetAttributes3();
    void SetAttributes(ITextFormatter attributes);
    int GetChildCount();
    IIdentifierSource GetChildren();
    void Normalize();
    string GetValue();
    void SetValue(string value);
    string GetTextContent2();
    string ToString();
}
