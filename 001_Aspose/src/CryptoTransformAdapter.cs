/// <summary>
/// Adapts an ICompressionChannel engine to CryptoTransformBase with a direction fixed at
/// construction. SetSegment stores a buffer segment, and ProcessBlock must then configure the
/// engine with that segment, the nonce, the tag size and the associated data before any transform.
/// Each transform call encodes its input and then appends whatever the engine releases.
/// </summary>
internal class CryptoTransformAdapter : CryptoTransformBase
{
    private readonly bool forEncryption;
    internal readonly ICompressionChannel engine;
    private ByteBuffer9 segment;

    internal CryptoTransformAdapter(ICompressionChannel engine, bool forEncryption)
    {
        this.engine = engine;
        this.forEncryption = forEncryption;
    }

    public void SetSegment(byte[] buffer, int offset, int length)
    {
        this.segment = new ByteBuffer9(buffer, offset, length);
    }

    public void ProcessBlock(byte[] nonce, int tagSize, byte[] associatedData)
    {
        // The tag size is given in bytes and the engine takes bits, so 16 becomes 128.
        this.engine.Configure(this.forEncryption, new CipherModeContext(this.segment, tagSize * 8, nonce, associatedData));
    }

    public int GetOutputSize(int length) => 
        this.engine.Take(length);

    public virtual int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
    {
        int num = this.engine.Encode(input, inputOffset, inputCount, output, outputOffset);
        try
        {
            // Bytes released by the engine go right after the encoded ones, and the returned count
            // covers both. A PaddingException is rethrown as ShortCodeException code 20.
            num += this.engine.ReadBytes(output, outputOffset + num);
        }
        catch (PaddingException ex)
        {
            throw new ShortCodeException(20, ex);
        }
        return num;
    }

    public virtual int TransformFinalBlock(byte[] extra, byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
    {
        // When ArrayCopier.acrt(extra) is false, extra is fed to the engine before the final
        // block.
        if (!ArrayCopier.acrt(extra))
        {
            this.engine.WriteBytes(extra, 0, extra.Length);
        }
        return this.TransformBlock(input, inputOffset, inputCount, output, outputOffset);
    }

    public void Reset()
    {
    }
}
