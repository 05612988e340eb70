/// <summary>
/// Abstract list of string entries backed by bytes. Subclasses supply the count, the raw data,
/// indexed read, add, insert, remove and a read-write indexer, which is compiled under the name
/// Entries.
/// </summary>
internal abstract class ByteStreamBase
    :IHeaderBlock
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetCount();

    public abstract byte[] GetData();

    public abstract string ReadEntry(int index);

    public abstract void Add(string entry);

    public abstract void Insert(string entry, int index);

    public abstract void RemoveAt(int index);

    [System.Runtime.CompilerServices.IndexerName("Entries")]
    public abstract string this[int index] { get; set; }
}
