/*
 * Gives script access to option elements by index or name, with a length, and enumerates them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("HTMLOptionsCollection")]
[ComponentFlags(SpecLevel.Level1)]
internal interface IHtmlOptionsCollection : System.Collections.Generic.IEnumerable<ElementNode>, System.Collections.IEnumerable
{
    /// <summary>
    /// The string indexer has no Binding, so script reaches lookup by name only through namedItem.
    /// </summary>
    ElementNode this[string name] { get; }
    [Binding("item")]
    ElementNode this[int index] { get; }
    [Binding("length")]
    int length { get; }
    [Binding("namedItem")]
    ElementNode namedItem(string name);
}
