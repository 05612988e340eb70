/// <summary>
/// Supplies a string-keyed, sorted dictionary of DictionaryTable entries and an EntryResolver.
/// </summary>
internal interface IDictionaryProvider
{
    System.Collections.Generic.SortedDictionary<string, DictionaryTable.Entry> GetDictionary();
    EntryResolver GetResolver();
}
