/*
 * Script-exposed HTMLOptionsCollection over ElementNode items. It can be enumerated, indexed by
 * position or by name, and offers a length and a namedItem lookup. Only the integer indexer
 * carries the item binding name.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("HTMLOptionsCollection")]
[Attribute2(IAttributeValue2.InterfaceIsIUnknown)]
internal interface IHtmlOptionsCollection : System.Collections.Generic.IEnumerable<ElementNode>, System.Collections.IEnumerable
{
    ElementNode this[string name] { get; }

    [BindingName("item")]
    ElementNode this[int index] { get; }
    [BindingName("length")]
    int Length { get; }
    [BindingName("namedItem")]
    ElementNode NamedItem(string name);
}
