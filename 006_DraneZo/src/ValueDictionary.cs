/*
 * Lazily yields the value of each entry in items as a CacheItem.
 */
using System.Collections;
using System.Collections.Generic;
internal sealed partial class ValueDictionary : CacheBase, IEnumerable<KeyValuePair<string, CacheItem>>, IEnumerable
{
private IEnumerable<CacheItem> GetValues()
{
foreach (DictionaryEntry dictionaryEntry in items)
{
// Values that are not CacheItem come out as null rather than throwing.
yield return dictionaryEntry.Value as CacheItem;
}
}
}
