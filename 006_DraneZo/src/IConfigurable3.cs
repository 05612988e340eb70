/// <summary>
/// Extends ttz with get and set access to xxb settings, and adds a getter for a Context handler.
/// </summary>
internal interface IConfigurable3 : ttz
{
    xxb GetSettings();
    void SetSettings(xxb settings);
    Context GetHandler();
}
