/*
 * Enumerable list of IStoredFile items read by integer position.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[ElementName("FileList")]
[ExtensionKind(ElementKind.Interface)]
internal interface IFileCollection : System.Collections.Generic.IEnumerable<IStoredFile>, System.Collections.IEnumerable
{
  /// <summary>
  /// IndexerName makes the indexer appear to .NET as File instead of the default Item, while
  /// ElementName tags it item.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("File")]
  [ElementName("item")]
  IStoredFile this[int p0] { get; }
}
