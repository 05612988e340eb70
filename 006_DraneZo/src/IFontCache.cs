/// <summary>
/// Exposes cached font entries in a SortedDictionary, so enumeration follows string key order,
/// together with cache metadata.
/// </summary>
internal interface IFontCache
{
    System.Collections.Generic.SortedDictionary<string, FontCacheTable.Entry> GetEntries();
    FontCacheMetadata GetMetadata();
}
