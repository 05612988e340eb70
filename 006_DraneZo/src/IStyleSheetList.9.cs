/*
 * COM-visible interface tagged "StyleSheetList": an enumerable set of ICssStyleSheet items read by
 * integer index, with a length.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[lda]
[odl("StyleSheetList")]
[pmt(kar.All)]
internal interface IStyleSheetList : IEnumerable<ICssStyleSheet>, IEnumerable
{
  [odl("length")]
  int Length { get; }

  /// <summary>
  /// The indexer is read-only, so the list cannot be changed through this interface.
  /// </summary>
  [IndexerName("Item")]
  [odl("item")]
  ICssStyleSheet this[int index] { get; }
}
