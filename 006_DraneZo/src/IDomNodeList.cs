/*
 * Exposes an enumerable list of IFileBlob items under the DOM name FileList, with an Item indexer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("FileList")]
[ApiVersion(ApiVersionKind.Level3)]
interface IDomNodeList : IEnumerable<IFileBlob>, IEnumerable
{

    [IndexerName("Item")]
    [DomName("item")]
    IFileBlob this[int index] { get; }
}
