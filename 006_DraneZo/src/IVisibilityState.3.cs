/// <summary>
/// State source with a visibility flag that can be set, read and reset.
/// </summary>
internal interface IVisibilityState : IStateSource
{
    void SetVisible(bool visible);

    bool IsVisible();

    void ResetVisibility();
}
