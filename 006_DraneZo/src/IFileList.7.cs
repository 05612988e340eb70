/*
 * FileList exposed to script, holding file entries that can be enumerated in order or fetched by
 * int position through the indexer exposed as item.
 */
using System.Collections.Generic;


[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("FileList")]
[ComVisible(CompatibilityLevel.Full)]
internal interface IFileList : IEnumerable<IFileEntry>, System.Collections.IEnumerable
{
  [DomName("item"), System.Runtime.CompilerServices.IndexerName("Item")]
  IFileEntry this[int p0] { get; }
}
