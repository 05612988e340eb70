/// <summary>
/// Reads and sets an enabled flag through paired calls.
/// </summary>
internal interface IToggleable2
{
    bool IsEnabled();

    void SetEnabled(bool enabled);
}
