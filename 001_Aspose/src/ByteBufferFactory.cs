/*
 * Singleton factory that returns empty byte-array records and values, using tag class 0 and tag
 * number 5 unless the caller supplies a tag; any two instances of this type compare equal.
 */
using System;

internal sealed class ByteBufferFactory : JvfSource
{
    protected internal ByteBufferFactory()
    {
    }

    public static readonly ByteBufferFactory Instance = new ByteBufferFactory();

    internal override IAppendable ResolveTemplate(int encoding)
    {
        return new ByteBlockRecord(0, 5, Array.Empty<byte>());
    }

    internal override IAppendable ResolveTemplateSpan(int encoding, int tagClass, int tagNumber)
    {
        return new ByteBlockRecord(tagClass, tagNumber, Array.Empty<byte>());
    }

    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 5, Array.Empty<byte>());
    }

    internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNumber)
    {
        return new ByteArrayValue(tagClass, tagNumber, Array.Empty<byte>());
    }

    protected override bool EqualsCore(BinaryObject other)
    {
        return other is ByteBufferFactory;
    }

    /// <summary>
    /// A fixed hash fits EqualsCore, which treats every instance of this type as equal, so equal
    /// objects always hash alike.
    /// </summary>
    protected override int GetHashCodeCore() => -1;
}
