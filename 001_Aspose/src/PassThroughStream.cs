/// <summary>
/// Wraps an IByteStream in CryptoStreamBase, passing 1 as the first base argument, and adds nothing
/// else.
/// </summary>
internal sealed class PassThroughStream : CryptoStreamBase
{
    public PassThroughStream(IByteStream stream)
        : base(1, stream)
    {
    }
}
