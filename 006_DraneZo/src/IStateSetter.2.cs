/// <summary>
/// Setter contract for enabled state, visibility, index, name and attributes, plus Flush and Close.
/// </summary>
internal interface IStateSetter
{
    void SetEnabled(bool enabled);
    void SetAttribute(string name, string value);
    void SetIndex(int index);
    void SetName(string name);
    void Flush();
    void SetVisible(bool visible);
    void Close();
}
