/// <summary>
/// Node in a parent-linked tree with a depth, visible and enabled flags, and format records that
/// can be set, read by index or reset.
/// </summary>
interface ITextNode {
    int GetDepth();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    void SetFormat(IRecordStore format);
    IRecordStore GetFormat();
    IRecordStore GetFormatAt(int index);
    void ResetFormat();
    ITextNode GetParent();
    void SetParent(ITextNode parent);
}
