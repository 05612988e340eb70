/*
 * Script-visible options collection of IElement, indexed by position (named item in script) or by
 * string, with length and namedItem.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[ElementName("HTMLOptionsCollection")]
[ExtensionKind(ElementKind.Dom)]
internal interface IOptionsCollection : IEnumerable<IElement>, IEnumerable
{
    IElement this[string name] { get; }

    [ElementName("item")]
    IElement this[int index] { get; }

    [ElementName("length")]
    int Length { get; }

    [ElementName("namedItem")]
    IElement NamedItem(string name);
}
