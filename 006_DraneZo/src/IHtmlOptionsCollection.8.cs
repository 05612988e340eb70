/*
 * Script-visible, enumerable collection of DomElement entries, reachable by position, by name, or
 * through namedItem, with a length for bounds.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;


#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Scriptable]
[SvgElement("HTMLOptionsCollection")]
[ElementKind(ApiLevel.Interface | ApiLevel.InternalInterface)]
internal interface IHtmlOptionsCollection : IEnumerable<DomElement>, System.Collections.IEnumerable
{
  /// <summary>
  /// The string indexer has no SvgElement attribute, unlike the int indexer and GetNamedItem, so
  /// only those two get script names.
  /// </summary>
  DomElement this[string name] { get; }

  [SvgElement("item")]
  DomElement this[int index] { get; }

  [SvgElement("length")]
  int Length { get; }

  [SvgElement("namedItem")]
  DomElement GetNamedItem(string name);
}
