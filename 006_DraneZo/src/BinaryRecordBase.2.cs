/*
 * Base for records read from a PackedReader, each holding a uint Size fixed at construction.
 * ReadInto rejects a zero size, then lets the subclass's abstract method read from the reader and
 * returns the same instance. The static helpers read a counted name-to-long map and a
 * length-prefixed ushort list.
 */
using System;
using System.Collections.Generic;

internal abstract class BinaryRecordBase
{
    protected uint Size;

    protected BinaryRecordBase(long a)
    {
        Size = (uint)(a);
    }

    protected BinaryRecordBase(long a, long b)
    {
        if (b == 0)
        {
            throw new InvalidOperationException(StringTable2.GetString2(2122077206));
        }
        // The sum is cast to uint, so a=10 and b=6 give a Size of 16.
        Size = (uint)(a + b);
    }

    public uint GetSize()
    {
        return Size;
    }

    public abstract void __nfad59f3d34e4d035fe07af8f(PackedReader p0);

    internal static Dictionary<string, long> ReadNameValueMap(int a, PackedReader b)
    {
        Dictionary<string, long> d = new Dictionary<string, long>();
        for (int i = 0; i < a; i++)
        {
            string h = b.fttj(4);
            long j = b.ftta();
            // Add throws on a repeated name, so duplicate names end the read.
            d.Add(h, j);
        }
        return d;
    }

    internal static List<ushort> ReadUShortList(PackedReader a)
    {
        ushort b = a.ftta();
        List<ushort> c = new List<ushort>((int)b);
        for (int i = 0; i < b; i++)
        {
            c.Add(a.ftta());
        }
        return c;
    }

    internal static T ReadInto<T>(T a, PackedReader b) where T : BinaryRecordBase
    {
        if (a.GetSize() == 0)
        {
            throw new InvalidOperationException(StringTable2.GetString2(2122077206));
        }
        a.__nfad59f3d34e4d035fe07af8f(b);
        return a;
    }
}
