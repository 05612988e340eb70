/*
 * Picks one of four byte-stream transforms from a name given at construction and feeds data
 * through it. The one-shot methods write the input and read back as many bytes as the stream's
 * Position reports. Update and Finish split that into repeated writes followed by one read, and
 * Reset flushes the stream.
 */
using System;

sealed class TransformFactory
{
    private IByteStream stream;
    internal TransformFactory(string c)
    {
        stream        = CreateTransform(c);
    }
    private IByteStream CreateTransform(string c)
    {
        if (c != null)
        {
            // Length is checked first, then the exact name: lengths 6 and 7 each map to the first
            // or second transform, 4 and 5 to the third, and 3 to the fourth.
            switch (c.Length)
            {
            case 6:
                if (c == StringTable.xjd(-301426882))
                {
                    return new CipherOne();
                }
                if (c == StringTable.xjd(-301380314))
                {
                    return new CipherTwo();
                }
                break;
            case 7:
                if (c == StringTable.xjd(-301426699))
                {
                    return new CipherOne();
                }
                if (c == StringTable.xjd(-301426693))
                {
                    return new CipherTwo();
                }
                break;
            case 4:
                if (c == StringTable.xjd(-301380311))
                {
                    return new CipherThree();
                }
                break;
            case 5:
                if (c == StringTable.xjd(-301426713))
                {
                    return new CipherThree();
                }
                break;
            case 3:
                if (c == StringTable.xjd(-301380335))
                {
                    return new CipherFour();
                }
                break;
            }
        }
        // Null or unmatched names fall through to here, with the name appended to the message.
        throw new NotSupportedException(StringTable.xjd(-301237213) + c);
    }
    internal byte[] ProcessBytes(byte[] c)
    {
        stream.WriteBytes(c, 0, c.Length);
        // Position sizes the output buffer.
        byte[] e     = new byte[stream.Position()];
        stream.ReadBytes(e, 0);
        return e;
    }
    internal byte[] ProcessRange(byte[] c, int e, int g)
    {
        stream.WriteBytes(c, e, g);
        byte[] i     = new byte[stream.Position()];
        stream.ReadBytes(i, 0);
        return i;
    }
    internal void Reset()
    {
        stream.Flush();
    }
    public void Update(byte[] c, int e, int g)
    {
        stream.WriteBytes(c, e, g);
    }
    internal byte[] Finish()
    {
        byte[] c     = new byte[stream.Position()];
        stream.ReadBytes(c, 0);
        return c;
    }
}
