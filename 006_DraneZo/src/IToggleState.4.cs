/// <summary>
/// Three flags, active, highlighted and selected, each with a getter and a setter.
/// </summary>
internal interface IToggleState
{
    bool IsActive();
    void SetActive(bool value);
    bool IsHighlighted();
    void SetHighlighted(bool value);
    bool IsSelectedState();
    void SetSelectedState(bool value);
}
