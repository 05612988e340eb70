/*
 * COM-visible interface tagged "HTMLOptionsCollection": an enumerable set of Node items fetched by
 * integer index or by name, with a length.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[lda]
[odl("HTMLOptionsCollection")]
[pmt(kar.Members)]
internal interface IOptionCollection : IEnumerable<Node>, IEnumerable
{
  /// <summary>
  /// Both indexers carry IndexerName("Item") because C# requires every indexer in a type to share
  /// the same CLR name.
  /// </summary>
  [IndexerName("Item")]
  Node this[string name] { get; }

  [IndexerName("Item")]
  [odl("item")]
  Node this[int index] { get; }

  [odl("length")]
  int Length { get; }

  [odl("namedItem")]
  Node GetNamedItem(string name);
}
