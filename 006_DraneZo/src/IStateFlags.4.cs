/// <summary>
/// Reports enabled and visible state, and sets a label and a title.
/// </summary>
internal interface IStateFlags
{
    bool IsEnabled();
    bool IsVisible();
    void SetLabel(string label);
    void SetTitle(string title);
}
