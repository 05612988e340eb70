/// <summary>
/// Sets and reads visibility, and resets that state.
/// </summary>
internal interface IVisibilityState : IResetState
{
    void SetVisible(bool visible);
    bool IsVisible();
    void Reset();
}
