/// <summary>
/// Describes a text content node that can be read as raw, encoded, decoded or display text, can be
/// flagged as hex, can be read one character at a time with a space test, and is tied to an owning
/// transform.
/// </summary>
internal interface ContentObject : IDocumentNode2
{
    bool IsHex();

    void SetHex(bool value);

    string GetRawText();

    string GetEncodedText();

    string GetDecodedText();

    char GetChar(int index);

    bool IsSpace(int index);

    IStringTransform2 GetOwner();

    void SetOwner(IStringTransform2 owner);

    int GetLength();

    IUintSource GetCodes();

    void Reset();

    string GetValue();

    void SetValue(string value);

    string GetDisplayText();

    string ToString();
}
