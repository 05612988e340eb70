/// <summary>
/// Metadata set with an emptiness check, key listing and per-key stz item lists.
/// </summary>
internal interface IMetadataSet
{
    bool IsEmpty();
    string[] GetKeys();
    void SetItems(string key, System.Collections.Generic.List<stz> items);
}
