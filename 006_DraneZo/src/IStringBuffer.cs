/// <summary>
/// A string buffer style context with open state, key, value and display name, per-index character
/// and whitespace checks, length, cursor, description, clearing and a redeclared ToString.
/// </summary>
internal interface IStringBuffer
    : IStyleContext2
{
    bool IsOpen2();

    void SetOpen(bool open);

    string GetKey();

    string GetValue();

    string GetDisplayName();

    char GetCharAt(int index);

    bool IsSpaceAt(int index);

    IStringTransformer GetCursor();

    void SetCursor(IStringTransformer cursor);

    int GetLength();

    IColorTable GetStyle2();

    void Clear();

    string GetDescription();

    void SetDescription(string description);

    string GetIdentifier();

    string ToString();
}
