/// <summary>
/// Gets and sets a single enabled flag through paired methods.
/// </summary>
internal interface IEnableState
{
    bool IsEnabled();

    void SetEnabled(bool enabled);
}
