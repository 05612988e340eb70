/// <summary>
/// Mutable text that is also a PdfObject. It has a modified flag, key, local name and namespace
/// strings, a char lookup by index and a validity check per index. It also has a settable owner, a
/// capacity, snapshots, Compact and Append.
/// </summary>
internal interface IMutableText : PdfObject
{
    bool IsModified();
    void SetModified(bool modified);
    string GetKey();
    string GetLocalName();
    string GetNamespace();
    char GetCharAt(int index);
    bool IsValidAt(int index);
    IStringHelper GetOwner();
    void SetOwner(IStringHelper owner);
    int GetCapacity();
    TextSnapshot GetSnapshot();
    void Compact();
    string GetDisplayText();
    void Append(string text);
    string ToString();
}
