/// <summary>
/// Exposes a uts version and a name.
/// </summary>
internal interface IVersionInfo
{
    uts GetVersion();
    string GetName();
}
