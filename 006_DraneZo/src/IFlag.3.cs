/// <summary>
/// On/off switch whose enabled state can be read and set.
/// </summary>
internal interface IFlag
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
