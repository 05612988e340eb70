/*
 * Declares the script-visible HTMLOptionsCollection: Element2 lookup by index or name, a length,
 * and enumeration.
 */
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("HTMLOptionsCollection")]
[ComVisible((CompatibilityLevel)1)]
internal interface IOptionsCollection : IEnumerable<Element2>, IEnumerable
{
    /// <summary>
    /// The string indexer carries no DomName, unlike the int indexer exposed as item.
    /// </summary>
    Element2 this[string p0] { get; }

    [DomName("item")]
    Element2 this[int p0] { get; }

    [DomName("length")]
    int Length { get; }

    [DomName("namedItem")]
    Element2 NamedItem(string p0);
}
