/*
 * Holds four bytes in separate fields and exposes them through an integer indexer, where indexes 0
 * to 3 read or write the first to fourth byte and any other index throws IndexOutOfRangeException
 * in both the getter and the setter.
 */
using System;
using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace
internal struct ByteQuad2
{
    private byte first;

    private byte second;

    private byte third;

    private byte fourth;

    /// <summary>
    /// Arguments a to d land at indexes 0 to 3; the order of the assignments has no effect.
    /// </summary>
    public ByteQuad2(byte a, byte b, byte c, byte d)
    {
        third = c;
        first = a;
        fourth = d;
        second = b;
    }

    [IndexerName("Item")]
    public byte this[int index]
    {
        get
        {
            return index switch
            {
                0 => first,
                1 => second,
                2 => third,
                3 => fourth,
                _ => throw new IndexOutOfRangeException(),
            };
        }
        set
        {
            switch (index)
            {
                case 0:
                    first = value;
                    break;
                case 1:
                    second = value;
                    break;
                case 2:
                    third = value;
                    break;
                case 3:
                    fourth = value;
                    break;
                default:
                    throw new IndexOutOfRangeException();
            }
        }
    }
}
