/// <summary>
/// Reads and writes a single enabled flag.
/// </summary>
internal interface IToggle
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
