/// <summary>
/// A PDF string object with a hex flag; encoded, decoded and escaped forms; a swappable escaper;
/// per-index character and whitespace checks; and character codes.
/// </summary>
internal interface ITextNode : IPdfObject
{
    bool IsHex();
    void SetHex(bool value);
    string GetEncoded();
    string GetDecoded();
    string GetEscaped();
    char GetChar(int index);
    bool IsWhiteSpace(int index);
    ITextEscaper GetEscaper();
    void SetEscaper(ITextEscaper escaper);
    int GetLength();
    IUintArrayProvider GetCodes();
    void Reset();
    string GetText();
    void SetText(string text);
    string ToString();
}
