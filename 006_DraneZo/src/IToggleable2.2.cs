/// <summary>
/// Reads and sets an enabled flag.
/// </summary>
internal interface IToggleable2
{
    bool IsEnabled();

    void SetEnabled(bool value);
}
