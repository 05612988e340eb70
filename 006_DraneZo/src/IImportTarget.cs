/// <summary>
/// Imports integer-keyed dictionaries of either ngk or IOffsetProvider items.
/// </summary>
internal interface IImportTarget
{
    void Import(System.Collections.Generic.Dictionary<int, ngk> items);
    void Import(System.Collections.Generic.Dictionary<int, IOffsetProvider> items);
}
