/*
 * A read-only collection of IArchiveEntry items bound as FileList, which can be enumerated and
 * indexed by int through an Item indexer bound as item.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[LegacyAttribute]
[BindingAttribute("FileList")]
[ComponentFlags(SpecLevel.Level3)]
internal interface INodeList : IEnumerable<IArchiveEntry>, System.Collections.IEnumerable
{
    [IndexerName("Item")]
    [BindingAttribute("item")]
    IArchiveEntry this[int index]
    {
        get;
    }
}
