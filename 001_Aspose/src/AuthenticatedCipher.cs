/*
 * Feeds written bytes into a digest and then works in one of two modes, chosen in Configure. In
 * one mode it encrypts the digest under the stored key to produce a tag; in the other it checks a
 * supplied tag against the digest. Configure must run before Buffer or TryWrite: it fills the
 * cipher field for the chosen mode and clears the digest. Buffer and TryWrite each throw when the
 * mode does not match.
 */
using System;

internal sealed class AuthenticatedCipher : IBinaryChannel
{
    private readonly byte[] key;
    private bool forWrapping;
    private ClientOptions wrapCipher;
    private CipherContext4 unwrapCipher;
    /// <summary>
    /// Running digest of everything passed to WriteByte and WriteBytes; it is cleared by Flush, and
    /// so also by Configure.
    /// </summary>
    private readonly IBlockStream digest = CipherCore3.agxr();

    public AuthenticatedCipher(byte[] key)
    {
        if (key == null)
        {
            throw new ArgumentNullException("sha1Hash");
        }
        // A clone is kept, so later changes to the caller's array do not alter the key.
        this.key = (byte[]) key.Clone();
    }

    /// <summary>
    /// Exactly one of the two cipher fields is set for the chosen mode, and the other is nulled.
    /// The casts throw InvalidCastException if parameters is of another type.
    /// </summary>
    public void Configure(bool forWrapping, CipherParameters parameters)
    {
        this.forWrapping = forWrapping;
        if (forWrapping)
        {
            this.wrapCipher = (ClientOptions)(object)parameters;
            this.unwrapCipher = null;
        }
        else
        {
            this.wrapCipher = null;
            this.unwrapCipher = (CipherContext4)(object)parameters;
        }
        this.Flush();
    }

    public void WriteByte(byte input)
    {
        ((IByteStream)this.digest).WriteByte(input);
    }

    public void WriteBytes(byte[] input, int offset, int count)
    {
        ((IByteStream)this.digest).WriteBytes(input, offset, count);
    }

    /// <summary>
    /// Reports agxf, the only input length that TryWrite accepts.
    /// </summary>
    public int Position()
    {
        return CipherCore3.agxf;
    }

    /// <summary>
    /// Reads agxc digest bytes and encrypts them with TripleDes under the key into a new buffer of
    /// ClientOptions.belo bytes. A short digest read throws instead of returning a partial tag.
    /// </summary>
    public byte[] Buffer()
    {
        if (!this.forWrapping || (this.wrapCipher == null))
        {
            throw new InvalidOperationException("Not initialized for wrapping");
        }
        byte[] buffer = new byte[CipherCore3.agxc];
        if (CipherCore3.agxc != this.digest.ReadBlock(buffer, 0, CipherCore3.agxc))
        {
            throw new InvalidOperationException("Not all hash bytes retrieved");
        }
        byte[] buffer2 = new byte[ClientOptions.belo];
        this.wrapCipher.ProcessBlock(CipherCore3.CipherAlgorithm.TripleDes, this.key, buffer, 0, CipherCore3.agxc, buffer2, 0);
        return buffer2;
    }

    public bool TryWrite(byte[] input)
    {
        if (this.forWrapping || (this.unwrapCipher == null))
        {
            throw new InvalidOperationException("Not set for unwrapping");
        }
        // A wrong-sized input fails without touching the cipher, and the digest is cleared before
        // returning false.
        if (CipherCore3.agxf != input.Length)
        {
            this.digest.Flush();
            return false;
        }
        byte[] buffer = new byte[CipherCore3.agxc];
        if (CipherCore3.agxc != this.digest.ReadBlock(buffer, 0, CipherCore3.agxc))
        {
            throw new InvalidOperationException("Not all hash bytes retrieved");
        }
        // The result of unwrapCipher.Process on the digest just read and the input decides whether
        // the check passes.
        return this.unwrapCipher.Process(CipherCore3.CipherAlgorithm.TripleDes, this.key, buffer, 0, CipherCore3.agxc, input, 0);
    }

    public void Flush()
    {
        this.digest.Flush();
    }

    public string Label
    {
        get
        {
            return StringTable.xjd(-301856630);
        }
    }
}
