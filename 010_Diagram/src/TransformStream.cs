/*
 * Write-only stream that passes every byte through a StreamCipher keyed at construction before
 * forwarding it to the inner stream.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class TransformStream : WriteOnlyStreamWrapper
{
    #region Constructors and Destructor

    public TransformStream(Stream output, byte[] key)
        : this(output, key, 0, key.Length)
    {
    }

    public TransformStream(Stream output, byte[] buf, int off, int len)
        : base(output)
    {
        singleByte = new byte[1];
        cipher = new StreamCipher();
        cipher.Init(buf, off, len);
    }

    #endregion

    #region Public Methods

    public override void Write(byte[] buf, int off, int len)
    {
        // Output goes in chunks of at most 4192 bytes through one buffer per call: 10000 bytes go
        // out as 4192, 4192 and 1616, and a zero length writes nothing.
        byte[] obufBuf = new byte[Math.Min(len, 4192)];
        while (len > 0)
        {
            int obufLen = Math.Min(len, obufBuf.Length);
            cipher.Process(buf, off, obufLen, obufBuf, 0);
            innerStream.Write(obufBuf, 0, obufLen);
            len -= obufLen;
            off += obufLen;
        }
    }

    public override void WriteByte(byte value)
    {
        // Reuses one shared one-byte array, so single bytes take the same cipher path as block
        // writes.
        singleByte[0] = value;
        Write(singleByte, 0, 1);
    }

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly StreamCipher cipher;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte[] singleByte;

    #endregion
}
