/*
 * Wraps a collection of PairSequence2 items as an ASN.1 sequence, built from an array, an
 * enumerable, a read-only collection, an arbitrary object or a stream view. Open returns the
 * stored collection wrapped by DerSequence.FromSingle.
 */
using System;
using System.Collections.Generic;

internal sealed class PairSequenceCollection : WritableContent
{
    private readonly Asn1Collection sequence;

    public PairSequenceCollection(params PairSequence2[] c)
    {
        // The array is viewed as WritableContent[] through array covariance; this assignment does
        // not copy it.
        WritableContent[] items = c;
        sequence = DerSequence.FromArray(items);
    }

    public PairSequenceCollection(IEnumerable<PairSequence2> c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("elements");
        }
        sequence = DerSequence.FromReadOnlyItems(Asn1Vector.FromEnumerable(c));
    }

    public PairSequenceCollection(IReadOnlyCollection<PairSequence2> c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("elements");
        }
        sequence = DerSequence.FromCollection(c);
    }

    public static PairSequenceCollection FromObject(object c)
    {
        // Null gives null, and an existing instance is returned as it is. Anything else goes
        // through Asn1Collection.FromObject.
        if (c == null)
        {
            return null;
        }
        if (c is PairSequenceCollection result)
        {
            return result;
        }
        return new PairSequenceCollection(Asn1Collection.FromObject(c));
    }

    public static PairSequenceCollection CreateFromCollection(CellRangeExpression c, bool e)
    {
        // The two stream factories differ only in calling FromStream or FromStreamOptional, and e
        // is passed through unchanged.
        return new PairSequenceCollection(Asn1Collection.FromStream(c, e));
    }

    public static PairSequenceCollection CreateFromCollectionView(CellRangeExpression c, bool e)
    {
        return new PairSequenceCollection(Asn1Collection.FromStreamOptional(c, e));
    }

    public override BinaryObject Open()
    {
        return DerSequence.FromSingle(sequence);
    }
}
