/*
 * A COM-visible FileList bound to script: an enumerable of IFileEntry items that also supports
 * integer indexing.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("FileList")]
[ComPolicy(CompatibilityMode.IInspectable)]
internal interface IFileList
  : IEnumerable<IFileEntry>, System.Collections.IEnumerable
{
    /// <summary>
    /// IndexerName makes other .NET languages see the indexer as Item, while BindingName exposes it
    /// to script as item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [BindingName("item")]
    IFileEntry this[int index] { get; }
}
