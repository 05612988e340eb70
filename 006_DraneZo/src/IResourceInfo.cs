/// <summary>
/// Exposes a configuration object and a plain string description.
/// </summary>
interface IResourceInfo
{
    IConfigValues
        GetConfig();
    string GetDescription();
}
