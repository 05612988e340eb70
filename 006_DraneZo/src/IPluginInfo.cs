/// <summary>
/// Describes a plugin by name, version, author and license.
/// </summary>
interface IPluginInfo
{
    string GetName();

    string GetVersion();

    string GetAuthor();

    LicenseInfo GetLicense();
}
