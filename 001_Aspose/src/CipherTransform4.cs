/*
 * Collects written bytes in a nested MemoryStream and passes them, with a private copy of the key,
 * to the buffer's azwr. Configure sets the mode and must come first: Buffer needs an encryption
 * CryptoKeyBlock, TryWrite a Decryptor2 and a caller array. Otherwise each throws
 * InvalidOperationException.
 */
using System;
using System.IO;
using System.Security.Cryptography;
sealed internal partial class CipherTransform4 : IBinaryChannel
{
    private readonly CipherTransform4.BufferStream buffer = new CipherTransform4.BufferStream();
    private bool forEncryption;
    private CryptoKeyBlock encryptKey;
    private Decryptor2 decryptor;
    private readonly byte[] key;
    public CipherTransform4(byte[] c)
    {
      if (c == null)
        throw new ArgumentNullException(StringTable.xjd(-301856033));
      // Cloning keeps later changes to the caller's array out of the stored key.
      this.key = (byte[]) c.Clone();
    }

    public string Label() => StringTable.xjd(-301856044);

    /// <summary>
    /// The parameter is cast to the type the mode needs, so a mismatched object throws
    /// InvalidCastException; the method ends by calling Flush.
    /// </summary>
    public void Configure(bool c, CipherParameters e)
    {
      this.forEncryption = c;
      if (c)
      {
        this.encryptKey = (CryptoKeyBlock) e;
        this.decryptor = (Decryptor2) null;
      }
      else
      {
        this.encryptKey = (CryptoKeyBlock) null;
        this.decryptor = (Decryptor2) e;
      }
      this.Flush();
    }

    public void WriteByte(byte c) => this.buffer.WriteByte(c);

    public void WriteBytes(byte[] c, int e, int g) => this.buffer.Write(c, e, g);

    public int Position() => CryptoConstants.azrz;

    public byte[] Buffer()
    {
      return this.forEncryption && this.encryptKey != null ? this.buffer.azwr(this.encryptKey, this.key) : throw new InvalidOperationException(StringTable.xjd(-301856197));
    }

    public bool TryWrite(byte[] c)
    {
      return !this.forEncryption && this.decryptor != null ? this.buffer.azwr(this.decryptor, this.key, c) : throw new InvalidOperationException(StringTable.xjd(-301856134));
    }

    public void Flush() => this.buffer.azwr();

    private sealed partial class BufferStream : MemoryStream
    {
    }
}
