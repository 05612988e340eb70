/// <summary>
/// Holds two jcv values built from byte arrays. Transform wraps its input in a jcv, combines it
/// with the second and first keys through brnh, and returns brng's bytes, calling brnd on both
/// temporaries.
/// </summary>
internal sealed class KeyedTransform
{
    internal jcv firstKey;
    internal jcv secondKey;
    public KeyedTransform(byte[] c, byte[] e)
    {
        this.firstKey = new jcv(c);
        this.secondKey = new jcv(e);
    }
    public byte[] Transform(byte[] c)
    {
        jcv v2 = new jcv(c);
        jcv v3 = v2.brnh(secondKey, firstKey);
        byte[] b = v3.brng();
        v2.brnd();
        v3.brnd();
        return b;
    }

    public jcv GetFirstKey()
    {
        return firstKey;
    }

    public jcv GetSecondKey()
    {
        return secondKey;
    }
}
