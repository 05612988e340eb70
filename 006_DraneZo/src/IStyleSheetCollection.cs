/*
 * Script-visible, read-only, enumerable list of StyleSheet objects with a length.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;
[ComVisible(true)]
[Scriptable]
[Tag("StyleSheetList")]
[Scope(ElementKind.All)]
internal interface IStyleSheetCollection : IEnumerable<StyleSheet>
{
[Tag("length")]
int Length9 {
get;
}
/// <summary>
/// Named Item in metadata and item to scripts.
/// </summary>
[System.Runtime.CompilerServices.IndexerName("Item")][Tag("item")]
StyleSheet this [int index]
{
get;
}
}
