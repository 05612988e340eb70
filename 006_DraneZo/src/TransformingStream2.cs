/*
 * A write-side stream filter that transforms every byte with a cipher keyed from a slice of the
 * key array, then passes it to the inner stream. The one cipher instance is reused across all
 * writes.
 */
using System;
using System.IO;

internal sealed class TransformingStream2 : FilterStream
{
    #region Fields

    private readonly Rc4Cipher cipher;
    private readonly byte[] singleByte;

    #endregion Fields
    #region Constructors

    public TransformingStream2(Stream stream, byte[] key, int offset, int length)
        : base(stream)
    {
        singleByte = new byte[1];
        cipher = new Rc4Cipher();
        cipher.Initialize(key, offset, length);
    }

    #endregion Constructors
    #region Methods

    public override void Write(byte[] buffer, int offset, int count)
    {
        // Output is produced in chunks of at most 4192 bytes, keeping the scratch buffer bounded.
        // A zero count writes nothing.
        byte[] outBuffer = new byte[Math.Min(count, 4192)];
        while (count > 0)
        {
            int c = Math.Min(count, outBuffer.Length);
            cipher.Transform(buffer, offset, c, outBuffer, 0);
            innerStream.Write(outBuffer, 0, c);
            count -= c;
            offset += c;
        }
    }

    public override void WriteByte(byte value)
    {
        singleByte[0] = value;
        Write(singleByte, 0, 1);
    }

    #endregion Methods
}
