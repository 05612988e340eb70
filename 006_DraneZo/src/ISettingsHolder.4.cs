/// <summary>
/// A config holder with a get and set pair for a ConfigValue and a getter for a DomElement owner.
/// </summary>
internal interface ISettingsHolder
    : IConfigBase
{
    ConfigValue GetSettings();

    void SetSettings(ConfigValue settings);

    DomElement GetOwner();
}
