/*
 * Holds a name with an optional 20-byte digest, and writes or reads it as the encoded name
 * followed by a marker: 0 for no digest, or 1 followed by the 20 digest bytes.
 */
using System;
using System.IO;

sealed class NameToken
{
    private readonly string name;
    private readonly byte[] hash;
    public NameToken(string c, byte[] e)
    {
        // Names of 65536 characters or more are rejected, and a digest, when present, must be
        // exactly 20 bytes.
        if (BinaryHelper3.bhlu(c) || c.Length >= 65536)
        {
            throw new ArgumentException(StringTable.xjd(-301652657), StringTable.xjd(-301661831));
        }
        if (e != null && e.Length != 20)
        {
            throw new ArgumentException(StringTable.xjd(-301661834), StringTable.xjd(-301661875));
        }
        name            = c;
        hash            = e;
    }
    public string GetName()
    {
        return name;
    }
    public byte[] GetHash()
    {
        return hash;
    }
    public void WriteTo(Stream c)
    {
        BinaryHelper3.bhlv(TextCodec2.ncl(name), c);
        if (hash == null)
        {
            BinaryHelper3.bhlu(0, c);
            return;
        }
        BinaryHelper3.bhlu(1, c);
        c.Write(hash, 0, hash.Length);
    }
    public static NameToken ReadFrom(ReadContext c, Stream e)
    {
        NameToken result      = null;
        string text    = TextCodec2.ncl(BinaryHelper3.bhlv(e, 1));
        byte[] digest    = null;
        // A marker of 0 is refused when the read context satisfies bhlx, and any marker other than
        // 0 or 1 fails; the constructor then rechecks the values that were read.
        switch (BinaryHelper3.bhlu(e))
        {
        case 0:
            if (BinaryHelper3.bhlx(c))
            {
                throw new ShortCodeException(47);
            }
            break;
        case 1:
            digest        = BinaryHelper3.bhly(20, e);
            break;
        default:
            throw new ShortCodeException(47);
        }
        result            = new NameToken(text, digest);
        return result;
    }
}
