/// <summary>
/// Sets and reports visibility and offers Refresh, extending ard.
/// </summary>
internal interface IVisibilityControl : ard
{
    void SetVisible(bool visible);
    bool IsVisible();
    void Refresh();
}
