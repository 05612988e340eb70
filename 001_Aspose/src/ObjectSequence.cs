/// <summary>
/// A sequence wrapper built from one ResultPacket, an array of them, an Asn1Collection, or another
/// SequenceWrapper2. FromObject2 returns null for null and returns an existing ObjectSequence
/// unchanged. It wraps any other SequenceWrapper2, and hands every other object to
/// Asn1Collection.FromObject. Create and CreateOptional read a collection from a
/// CellRangeExpression using the given explicit flag; the optional form goes through
/// FromStreamOptional.
/// </summary>
internal sealed class ObjectSequence : SequenceWrapper2
{
    public ObjectSequence(ResultPacket packet)
    : base(new ResultPacket[1]
           {
        packet
    })
    {
    }

    public ObjectSequence(ResultPacket[] packets)
    : base(packets)
    {
    }

    [System.Obsolete("Use 'GetInstance' instead")]
    public ObjectSequence(Asn1Collection collection)
    : base(collection)
    {
    }

    internal ObjectSequence(SequenceWrapper2 sequence)
    : base(sequence)
    {
    }

    public static ObjectSequence FromObject2(object source)
    {
        if (source == null)
        {
            return null;
        }
        ObjectSequence sequence = source as ObjectSequence;
        if (sequence != null)
        {
            return sequence;
        }
        SequenceWrapper2 wrapper = source as SequenceWrapper2;
        if (wrapper != null)
        {
            return new ObjectSequence(wrapper);
        }
        return new ObjectSequence(Asn1Collection.FromObject(source));
    }

    public static ObjectSequence Create(CellRangeExpression expression, bool explicitly)
    {
        return new ObjectSequence(Asn1Collection.FromStream(expression, explicitly));
    }

    public static ObjectSequence CreateOptional(CellRangeExpression expression, bool explicitly)
    {
        return new ObjectSequence(Asn1Collection.FromStreamOptional(expression, explicitly));
    }
}
