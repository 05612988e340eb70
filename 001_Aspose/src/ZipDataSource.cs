/// <summary>
/// Wraps a BlockSource under BlockKey.SymmetricEncryptedIntegrityProtected, with partial false
/// unless given, and keeps the version read from source.bxqx(). CreateDefault builds one with a
/// null source and version 1.
/// </summary>
internal sealed class ZipDataSource : ContextWrapper
{
    private readonly int version;

    internal ZipDataSource(BlockSource source)
        : this(source, false)
    {
    }

    internal ZipDataSource(BlockSource source, bool partial)
        : base(source, BlockKey.SymmetricEncryptedIntegrityProtected, partial)
    {
        version = source.bxqx();
    }

    private ZipDataSource()
        : base(null, BlockKey.SymmetricEncryptedIntegrityProtected)
    {
        version = 1;
    }

    public static ZipDataSource CreateDefault()
    {
        return new ZipDataSource();
    }

    public int GetVersion()
    {
        return version;
    }
}
