/*
 * Script binding for the HTML options collection: enumerable elements, lookup by index or name,
 * and a length.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("HTMLOptionsCollection")]
[Binding((DomVersion)1)]
internal interface IOptionsCollection : IEnumerable<ElementRef>, System.Collections.IEnumerable
{
    /// <summary>
    /// This name indexer has no CssName attribute, while namedItem offers the same kind of lookup
    /// under a DOM name.
    /// </summary>
    ElementRef this[string name] { get; }

    [CssName("item")]
    ElementRef this[int index] { get; }

    [CssName("length")]
    int Length { get; }

    [CssName("namedItem")]
    ElementRef GetNamedItem(string name);
}
