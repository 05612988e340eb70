/// <summary>
/// Abstract source that reports its input metadata, current position and total size.
/// </summary>
internal abstract class ByteSource2 : pk
{
    #region Properties

    public abstract IDocumentMetadata Input
    {
        get;
    }

    public abstract int Position
    {
        get;
    }

    public abstract int TotalSize
    {
        get;
    }

    #endregion
}
