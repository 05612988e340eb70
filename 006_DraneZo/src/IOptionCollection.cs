/*
 * Script-facing HTMLOptionsCollection contract: an enumerable of CodeEntry items read by integer
 * index or by name, with a length and a namedItem lookup.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("HTMLOptionsCollection")]
[Exposure(ExposureLevel.Window)]
interface IOptionCollection : IEnumerable<CodeEntry>, System.Collections.IEnumerable
{
    [DomName("item")]
    CodeEntry this[int index] { get; }

    /// <summary>
    /// IndexerName keeps this string indexer's compiled name as Item, the default name of the int
    /// indexer, because all indexers of one type must share a name.
    /// </summary>
    [IndexerName("Item")]
    CodeEntry this[string name] { get; }

    [DomName("length")]
    int Length { get; }

    [DomName("namedItem")]
    CodeEntry NamedItem(string name);
}
