/// <summary>
/// Reads and writes a single enabled flag.
/// </summary>
internal interface IToggleable3
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
