/*
 * A style sheet list that can be enumerated, tested for emptiness, and have CssStyleSheet entries
 * added or removed.
 */
using System.Collections.Generic;

#nullable disable
#pragma warning disable CS1591
internal interface IElementList2 : IStyleSheetList, IEnumerable<CssStyleSheet>, System.Collections.IEnumerable
{
  bool IsEmpty();

  void Add(CssStyleSheet sheet);

  void Remove(CssStyleSheet sheet);
}
