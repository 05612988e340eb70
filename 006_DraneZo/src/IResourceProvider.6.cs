/// <summary>
/// Resource access: get the table, list all entries, find entries by name, and load data for one
/// entry.
/// </summary>
internal interface IResourceProvider
{
    ResourceTable GetTable();
    ResourceEntry[] GetEntries();
    ResourceEntry[] FindEntries(string name);
    ResourceData Load(ResourceEntry entry);
}
