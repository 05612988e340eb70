using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[DomInterface]
[DomName("FileList")]
[Exposure(ExposureLevel.All)]
internal interface IFileList : IEnumerable<INamedEntry>, IEnumerable
{
    /// <summary>
    /// This indexer compiles to a property named Files, while script reaches it as item.
    /// </summary>
    [IndexerName("Files")]
    [DomName("item")]
    INamedEntry this[int index]
    {
        get;
    }
}
