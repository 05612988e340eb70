/// <summary>
/// DOM FileList interface, COM-visible and enumerable over ido items, indexable by int through an
/// indexer named Item in metadata and exposed to script as item.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("FileList")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IItemList3 : System.Collections.Generic.IEnumerable<ido>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    ido this[int p0] { get; }
}
