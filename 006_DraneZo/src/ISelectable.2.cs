/// <summary>
/// An item with an enabled flag, a selection mode and a Clone that returns object.
/// </summary>
internal interface ISelectable
{
    bool IsEnabled();

    void SetEnabled(bool value);

    SelectionMode GetMode();

    void SetMode(SelectionMode mode);

    object Clone();
}
