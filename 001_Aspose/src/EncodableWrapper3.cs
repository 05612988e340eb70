/*
 * Wraps one BodyBlock as WritableContent and returns it from Open. The factory methods either
 * reuse an existing wrapper or build a block from an object, an encoded expression or a compressed
 * curve point.
 */
using System;

internal sealed class EncodableWrapper3 : WritableContent
{
    private readonly BodyBlock content;

    /// <summary>
    /// Compresses the point and stores the result as a BigIntegerValue.
    /// </summary>
    public EncodableWrapper3(IPoint blockCipher)
    {
        this.content = new BigIntegerValue(BinaryCurvePointCompression.Compress(blockCipher));
    }

    private EncodableWrapper3(BodyBlock cMac)
    {
        this.content = cMac;
    }

    /// <summary>
    /// Null gives null, and an existing wrapper is returned as the same instance instead of being
    /// wrapped again.
    /// </summary>
    public static EncodableWrapper3 FromObject(object o)
    {
        if (o == null)
            return null;

        if (o is EncodableWrapper3 wrapper)
        {
            return wrapper;
        }

        return new EncodableWrapper3(BodyBlock.annf(o));
    }

    public static EncodableWrapper3 FromEncoded(CellRangeExpression obj, bool explicitly)
    {
        return new EncodableWrapper3(BodyBlock.annf(obj, explicitly));
    }

    /// <summary>
    /// Unlike FromObject, a null argument throws ArgumentNullException, and a null block from annf
    /// gives null rather than an empty wrapper.
    /// </summary>
    public static EncodableWrapper3 FromWrapper(WritableContent obj)
    {
        if (obj == null)
            throw new ArgumentNullException(StringTable.xjd(-301734108));

        if (obj is EncodableWrapper3 wrapper)
            return wrapper;

        BodyBlock block = BodyBlock.annf(obj);
        if (block != null)
        {
            return new EncodableWrapper3(block);
        }

        return null;
    }

    public static EncodableWrapper3 FromEncodedRaw(CellRangeExpression obj, bool explicitly)
    {
        return new EncodableWrapper3(BodyBlock.anng(obj, explicitly));
    }

    public override BinaryObject Open()
    {
        return this.content;
    }
}
