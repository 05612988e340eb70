/// <summary>
/// Document node holding text with prefix, suffix, raw and display forms, per-index character
/// access and validity checks, a replaceable formatter, a position, unsigned codes and an enabled
/// flag.
/// </summary>
internal interface ITextNode : IDocumentNode {
    bool IsEnabled();
    void IsEnabled(bool enabled);
    string GetPrefix();
    string GetSuffix();
    string GetRawText();
    char GetCharAt(int index);
    bool IsCharValid(int index);
    IStringFormatter2 GetFormatter();
    void SetFormatter(IStringFormatter2 formatter);
    int Position();
    IUnsignedArraySource GetCodes();
    void Reset();
    string Value();
    void Value(string value);
    string GetDisplayText();
    string ToString();
}
