/// <summary>
/// Adapts a block cipher to a stream buffer. Read stores a key buffer, and Write then initializes
/// the cipher with that key plus the given bytes, so Read must come first. Transform calls
/// ProcessBlock repeatedly, stepping by the cipher's Count() value, and reports Count as processed.
/// Available returns that same Count().
/// </summary>
internal sealed class BlockTransformAdapter : IStreamBuffer
{
    private readonly bool forEncryption;
    private readonly BlockCipher2 cipher;
    private ByteBuffer9 key;

    internal BlockTransformAdapter(BlockCipher2 encryptor, bool Encryption)
    {
        this.cipher = encryptor;
        this.forEncryption = Encryption;
    }

    public void Read(byte[] data, int offset, int length)
    {
        this.key = new ByteBuffer9(data, offset, length);
    }

    public void Write(byte[] data, int offset, int length)
    {
        this.cipher.Init(forEncryption, new CipherKeyParameters(this.key, data, offset, length));
    }

    public int Transform(byte[] Buffer, int Offset, int Count, byte[] Transformed, int TransformOffset)
    {
        int blockSize = this.cipher.Count();
        int done = 0;

        while (done < Count)
        {
            this.cipher.ProcessBlock(Buffer, Offset + done, Transformed, TransformOffset + done);
            done += blockSize;
        }

        return Count;
    }

    public int Available()
    {
        return this.cipher.Count();
    }
}
