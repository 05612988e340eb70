/// <summary>
/// Resolves an IChildSource through a processor to another source or, with a MatrixBuilder and an
/// optional EntryStore, to an IByteCell; it also offers Lookup and Reset.
/// </summary>
internal interface IResolver
{
    IChildSource Resolve(IChildSource source, IDataProcessor processor);
    IByteCell Resolve(IChildSource source, IDataProcessor processor, MatrixBuilder builder);
    IByteCell Resolve(EntryStore store, IChildSource source, IDataProcessor processor, MatrixBuilder builder);
    IByteCell Lookup(IChildSource source, IDataProcessor processor, MatrixBuilder builder);
    void Reset();
}
