/// <summary>
/// Produces setting entries and child name-value pairs, both as arrays.
/// </summary>
internal interface IResourceCollections
{
    SettingEntry[] BuildEntries();
    NameValuePair[] GetChildItems();
}
