/// <summary>
/// Adds a settable selected flag and a Reset method to yek.
/// </summary>
internal interface ISelectable : yek
{
    void SetSelected(bool p0);
    bool IsSelected();
    void Reset();
}
