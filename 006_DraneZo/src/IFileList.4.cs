/*
 * COM-visible FileList contract: an enumerable of ukf items with an integer indexer that carries
 * the interop name item.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Expose]
[SvgName("FileList")]
[InteropTarget(InteropVersion.Level3)]
internal interface IFileList : IEnumerable<ukf>, System.Collections.IEnumerable
{
    [IndexerName("Item")]
    [SvgName("item")]
    ukf this[int index] { get; }
}
