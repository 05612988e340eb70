/// <summary>
/// Describes a source by display name, description, version string and header metadata.
/// </summary>
internal interface ISourceInfo
{
    string GetDisplayName();
    string GetDescription();
    string GetVersion();
    IMetaCollection GetHeader();
}
