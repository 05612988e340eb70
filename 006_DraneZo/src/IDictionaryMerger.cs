/// <summary>
/// Merges two inputs of the same shape under a name and returns a DifferencesEncoding. The inputs
/// can be ObjectEntry arrays, unsigned integer arrays or dictionaries keyed by unsigned integer.
/// </summary>
internal interface IDictionaryMerger
{
    DifferencesEncoding Merge(ObjectEntry[] first, ObjectEntry[] second, string name);

    DifferencesEncoding Merge(uint[] first, uint[] second, string name);

    DifferencesEncoding Merge(System.Collections.Generic.IDictionary<uint, ObjectEntry> first, System.Collections.Generic.IDictionary<uint, ObjectEntry> second, string name);
}
