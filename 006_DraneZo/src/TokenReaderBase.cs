/// <summary>
/// Reader base that exposes its token source, current position and total size, all read-only.
/// </summary>
internal abstract class TokenReaderBase : IReaderBase
{
    public abstract TokenSource Input { get; }

    public abstract int Position { get; }

    public abstract int TotalSize { get; }
}
