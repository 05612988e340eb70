/*
 * Script-facing HTMLOptionsCollection: an enumerable of DomElements reached by index as item, by
 * name, or through namedItem, with a length count.
 */
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("HTMLOptionsCollection")]
[ElementType(ElementKind.Interface)]
internal interface IHtmlOptionsCollection : IEnumerable<DomElement>, IEnumerable
{
    /// <summary>
    /// This string indexer carries no binding name, unlike item, length and namedItem.
    /// </summary>
    DomElement this[string name] { get; }
    [BindingName("item")]
    DomElement this[int index] { get; }
    [BindingName("length")]
    int Length { get; }
    [BindingName("namedItem")]
    DomElement NamedItem(string name);
}
