/*
 * Exposed to script as HTMLOptionsCollection; it enumerates Element3 items and finds them by
 * position or by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("HTMLOptionsCollection")]
[RemoteAccess(AccessFlags.Read)]
internal interface IHtmlOptionsCollection : IEnumerable<Element3>, IEnumerable
{
  /// <summary>
  /// This name indexer has no DomName attribute, unlike namedItem below.
  /// </summary>
  Element3 this[string name] { get; }

  [DomName("item")]
  Element3 this[int index] { get; }

  [DomName("length")]
  int Length { get; }

  [DomName("namedItem")]
  Element3 NamedItem(string name);
}
