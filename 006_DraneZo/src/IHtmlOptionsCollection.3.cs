/*
 * Script-visible HTMLOptionsCollection that enumerates DomElement items and finds them by position
 * (item), by name (namedItem) or by a string indexer that has no binding name, with length as the
 * count.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("HTMLOptionsCollection")]
[ComPolicy(CompatibilityMode.Basic)]
internal interface IHtmlOptionsCollection : IEnumerable<DomElement>, System.Collections.IEnumerable
{
    DomElement this[string name] { get; }

    [BindingName("item")]
    DomElement this[int index] { get; }

    [BindingName("length")]
    int Length { get; }

    [BindingName("namedItem")]
    DomElement NamedItem(string name);
}
