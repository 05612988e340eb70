/// <summary>
/// Action node with an enabled state, a name, a destination, text with access to each character,
/// flags, a border, a color and a label. It also has a string value that can be replaced, and a
/// Reset method.
/// </summary>
internal interface IPdfAction : INode2
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    string GetName();
    string GetDestination();
    string GetText();
    char GetCharAt(int index);
    bool HasFlag(int flag);
    ITextEscaper GetBorder();
    void SetBorder(ITextEscaper border);
    int GetFlags();
    IUintSource GetColor();
    void Reset();
    string GetValue();
    void SetValue(string value);
    string GetLabel();
    string ToString();
}
