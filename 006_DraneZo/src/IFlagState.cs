/// <summary>
/// Two bool queries, IsEnabled and IsActive, plus write-only setters for a tag and a label.
/// </summary>
internal interface IFlagState
{
    bool IsEnabled();
    bool IsActive();
    void SetTag(string tag);
    void SetLabel(string label);
}
