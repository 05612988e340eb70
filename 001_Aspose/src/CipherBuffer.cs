internal sealed partial class CipherBuffer : IBinaryChannel
{
    /// <summary>
    /// Configure sets exactly one of keyBlock and decryptor according to this flag and leaves the
    /// other null.
    /// </summary>
    private bool forEncryption;

    private CryptoKeyBlock keyBlock;

    private Decryptor2 decryptor;

    private readonly CipherBuffer.BufferStream stream = new CipherBuffer.BufferStream();

    public CipherBuffer()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string Label()
    {
        return StringTable.GetString(-301792668);
    }

    /// <summary>
    /// The parameters are cast to CryptoKeyBlock when encrypting and to Decryptor2 otherwise, so an
    /// object of the other kind throws InvalidCastException. The trailing Flush discards any bytes
    /// buffered before reconfiguring.
    /// </summary>
    public void Configure(bool forEncryption, CipherParameters parameters)
    {
        this.forEncryption = forEncryption;
        if (forEncryption)
        {
            this.keyBlock = (CryptoKeyBlock)parameters;
            this.decryptor = null;
        }
        else
        {
            this.keyBlock = null;
            this.decryptor = (Decryptor2)parameters;
        }
        this.Flush();
    }

    public void WriteByte(byte value)
    {
        this.stream.WriteByte(value);
    }

    public void WriteBytes(byte[] buffer, int offset, int count)
    {
        this.stream.Write(buffer, offset, count);
    }

    public int Position()
    {
        // Returns the fixed CryptoConstants.BlockSize, not the number of buffered bytes.
        return CryptoConstants.BlockSize;
    }

    public byte[] Buffer()
    {
        // Valid only after Configure(true, ...); the buffered bytes are then sealed with the key
        // block.
        if (!this.forEncryption || this.keyBlock == null)
        {
            throw new System.InvalidOperationException(StringTable.GetString(-301845174));
        }
        return this.stream.Seal(this.keyBlock);
    }

    public bool TryWrite(byte[] expected)
    {
        // Valid only after Configure(false, ...); the buffered bytes are then checked against
        // expected using the decryptor.
        if (this.forEncryption || this.decryptor == null)
        {
            throw new System.InvalidOperationException(StringTable.GetString(-301856108));
        }
        return this.stream.Verify(this.decryptor, expected);
    }

    public void Flush()
    {
        this.stream.Reset();
    }

    private sealed partial class BufferStream : System.IO.MemoryStream
    {
        public BufferStream()
        {
        }
    }
}
