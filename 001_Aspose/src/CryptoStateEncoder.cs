/*
 * Collects written bytes in an internal stream and turns them into a tag using a cloned key.
 * Configure must run first: it selects encryption, where a CryptoKeyBlock produces tags, or
 * decryption, where a Decryptor2 checks them, and flushes the stream. After the bytes are written,
 * Buffer computes a tag in encryption mode and TryWrite checks a supplied tag in decryption mode.
 * Calling either one in the other mode, or before Configure, throws InvalidOperationException.
 */
using System;

using CryptoMode = CryptoConstants.fvv;

internal sealed class CryptoStateEncoder : IBinaryChannel
{
    private readonly byte[] key;
    private bool forEncryption;
    private CryptoKeyBlock encryptor;
    private Decryptor2 decryptor;
    private readonly IByteStream stream = CryptoConstants.azsr();

    public CryptoStateEncoder(byte[] key)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301856190));
        }

        // Cloned so later changes to the caller's array do not alter the key.
        this.key = (byte[])key.Clone();
    }

    public string Label()
    {
        return StringTable.xjd(-301855809);
    }

    public void Configure(bool forEncryption, CipherParameters parameters)
    {
        this.forEncryption = forEncryption;
        if (forEncryption)
        {
            this.encryptor = (CryptoKeyBlock)parameters;
            this.decryptor = null;
        }
        else
        {
            this.encryptor = null;
            this.decryptor = (Decryptor2)parameters;
        }

        // Flushes whatever was buffered under the previous mode.
        this.Flush();
    }

    public void WriteByte(byte value)
    {
        this.stream.WriteByte(value);
    }

    public void WriteBytes(byte[] data, int offset, int count)
    {
        this.stream.WriteBytes(data, offset, count);
    }

    public int Position()
    {
        // Constant tag length, the same value TryWrite compares the expected tag against.
        return CryptoConstants.azrz;
    }

    public byte[] Buffer()
    {
        if (!this.forEncryption || this.encryptor == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301855825));
        }

        byte[] digest = new byte[CryptoConstants.azrw];
        // Throws unless exactly azrw bytes come back from the stream.
        if (CryptoConstants.azrw != this.stream.ReadBytes(digest, 0))
        {
            throw new InvalidOperationException(StringTable.xjd(-301855761));
        }

        // The result is IvSize bytes long, however many bytes were written.
        byte[] result = new byte[CryptoKeyBlock.IvSize];
        this.encryptor.Process(CryptoMode.Tag, this.key, digest, 0, CryptoConstants.azrw, result, 0);
        return result;
    }

    public bool TryWrite(byte[] expected)
    {
        if (this.forEncryption || this.decryptor == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301855794));
        }

        // A tag of the wrong length is rejected before anything is read, and the stream is flushed
        // before false is returned.
        if (CryptoConstants.azrz != expected.Length)
        {
            this.stream.Flush();
            return false;
        }

        byte[] digest = new byte[CryptoConstants.azrw];
        if (CryptoConstants.azrw != this.stream.ReadBytes(digest, 0))
        {
            throw new InvalidOperationException(StringTable.xjd(-301855761));
        }

        return this.decryptor.bzmk(CryptoMode.Tag, this.key, digest, 0, CryptoConstants.azrw, expected, 0);
    }

    public void Flush()
    {
        this.stream.Flush();
    }
}
