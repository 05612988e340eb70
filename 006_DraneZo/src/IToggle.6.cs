/// <summary>
/// The getter and setter share the name IsEnabled and differ only by the bool argument.
/// </summary>
internal interface IToggle
{
    bool IsEnabled();

    void IsEnabled(bool value);
}
