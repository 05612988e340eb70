/// <summary>
/// Describes an item by its type name, description, suffixes and enabled plugin.
/// </summary>
internal interface ItemRecord
{
    string GetTypeName();

    string GetDescription();

    string GetSuffixes();

    IResourceList GetEnabledPlugin();
}
