/*
 * Script-exposed StyleSheetList: an enumerable sequence of ICssStyleSheet with a length and an
 * integer item indexer.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("StyleSheetList")]
[Attribute2(IAttributeValue2.InterfaceIsIInspectable)]
internal interface IStyleSheetList : System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    [BindingName("length")]
    int Length { get; }

    [BindingName("item")]
    ICssStyleSheet this[int index] { get; }
}
