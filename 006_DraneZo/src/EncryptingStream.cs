using System;
using System.IO;

/// <summary>
/// The RC4 encryptor is a PDF encryptor for streams encrypted with the RC4 algorithm. Read more about various encryptions
/// in the PDF specification 7.6.2.
/// </summary>
internal sealed class EncryptingStream : WriteOnlyStream
{
    private readonly Rc4Cipher2 rc4;
    private readonly byte[] oneByteBuf;

    /// <summary>
    /// Initializes a new instance of the <see cref="EncryptingStream"/> class.
    /// </summary>
    public EncryptingStream(Stream baseStream, byte[] key, int off, int len) : base(baseStream)
    {
        oneByteBuf = new byte[1];
        rc4 = new Rc4Cipher2();
        rc4.Initialize(key, off, len);
    }

    /// <summary>
    /// Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
    /// </summary>
    public override void Write(byte[] buf, int off, int len)
    {
        byte[] enc = new byte[System.Math.Min(len, 4192)];

        while (len > 0)
        {
            int count = System.Math.Min(len, enc.Length);
            rc4.Transform(buf, off, count, enc, 0);
            baseStream.Write(enc, 0, count);
            len -= count;
            off += count;
        }
    }

    /// <summary>
    /// Writes a byte to the current position in the stream and advances the position within the stream by one byte.
    /// </summary>
    /// <param name="value">The byte to write to the stream.</param>
    public override void WriteByte(byte value)
    {
        oneByteBuf[0] = value;
        Write(oneByteBuf, 0, 1);
    }
}
