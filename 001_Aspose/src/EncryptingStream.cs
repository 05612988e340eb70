/// <summary>
/// Wraps a pass-through stream and, before each Transform call, derives key data from the
/// EncryptionInfo given to SetInput and passes it, together with bloa(), to the inner stream.
/// SetInput must run first. Transform then validates its buffer range, rebuilds the key on every
/// call and delegates.
/// </summary>
internal sealed class EncryptingStream : StreamBase
{
    private readonly StreamBase inner;

    private EncryptionInfo encryptionInfo;

    public EncryptingStream(IByteStream stream)
    {
        inner = new PassThroughStream(stream);
    }

    /// <summary>
    /// A null input throws ArgumentNullException, and an input that is not an EncryptionInfo fails
    /// the cast.
    /// </summary>
    public void SetInput(ByteSequenceBase input)
    {
        encryptionInfo = (EncryptionInfo)(input ?? throw new System.ArgumentNullException(StringTable.xjd(-301823118)));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IByteStream Source()
    {
        return inner.Source();
    }

    public int Transform(byte[] buffer, int offset, int count)
    {
        ArgumentChecks.bmuy(buffer, offset, count, StringTable.xjd(-301823028));
        InitializeKey();
        return inner.Transform(buffer, offset, count);
    }

    private void InitializeKey()
    {
        FunctionWrapper wrapper = new FunctionWrapper(encryptionInfo.blnv(), ByteBufferFactory.Instance);
        BigIntegerValue value = BigIntegerValue.bbqz(ByteConverter2.bujj((uint)encryptionInfo.blnz()));
        TripleFieldNode node = new TripleFieldNode(wrapper, value);
        byte[] data = node.ToBytesOf(StringTable.xjd(-301979465));
        inner.SetInput(new ByteArrayPair3(encryptionInfo.bloa(), data));
    }
}
