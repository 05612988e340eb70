/// <summary>
/// Document node with an enabled flag, a title, a description and a keyword. It also offers
/// per-index character and flag lookups, an owner, a size, content, a name and a value, plus Reset.
/// </summary>
internal interface IOptionSet : IDocumentNode3
{
    bool GetIsEnabled();
    void SetIsEnabled(bool value);
    string GetTitle();
    string GetDescription();
    string GetKeyword();
    char GetCharAt(int index);
    bool HasFlagAt(int index);
    ITextNormalizer2 GetOwner();
    void SetOwner(ITextNormalizer2 owner);
    int GetSize();
    IUintArrayHolder GetContent();
    void Reset();
    string GetName();
    void SetName(string name);
    string GetValue();
    string ToString();
}
