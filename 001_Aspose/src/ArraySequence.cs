/*
 * Builds DerSequence-based sequences from single items, pairs, arrays, vectors or collections, and
 * most factories return the shared Empty instance when there is nothing to hold. FromKfg hands
 * back its argument unchanged when it is already an ArraySequence, and FromKfgArray flattens
 * several collections into one item array. The overrides pick between the base class output and a
 * CompositeRecord2 built from Items using a mode number, with 3 deferring to the base class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal class ArraySequence : DerSequence
{
    /// <summary>
    /// Shared instance returned for empty input by FromKfgArray, FromCollection2, FromItems,
    /// FromItemsOrNull, FromCnbs and CreateInternal, so empty results do not allocate.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly ArraySequence Empty = new ArraySequence();

    public ArraySequence()
    {
    }

    public ArraySequence(WritableContent c) : base(c)
    {
    }

    public ArraySequence(WritableContent c, WritableContent e) : base(c, e)
    {
    }

    public ArraySequence(params WritableContent[] c) : base(c)
    {
    }

    public ArraySequence(Asn1Vector c) : base(c)
    {
    }

    public ArraySequence(IReadOnlyCollection<WritableContent> c) : base(c)
    {
    }

    public ArraySequence(Asn1Collection c) : base(c)
    {
    }

    public ArraySequence(Chain c) : base(c)
    {
    }

    internal ArraySequence(WritableContent[] c, bool e) : base(c, e)
    {
    }

    /// <summary>
    /// Null or zero-length input gives Empty. One collection goes through FromKfg and may come back
    /// as the same object. Two or more are merged by Asn1Collection.Flatten into a single item
    /// array.
    /// </summary>
    public static ArraySequence FromKfgArray(Asn1Collection[] c)
    {
        if (c == null)
        {
            return Empty;
        }

        switch (c.Length)
        {
            case 0:
                return Empty;
            case 1:
                return FromKfg(c[0]);
            default:
                return CreateInternal(Asn1Collection.Flatten(c));
        }
    }

    /// <summary>
    /// A collection with Count 0 gives Empty; any other count builds a new sequence.
    /// </summary>
    public static ArraySequence FromCollection2(IReadOnlyCollection<WritableContent> c)
    {
        if (c.Count < 1)
        {
            return Empty;
        }

        return new ArraySequence(c);
    }

    public static ArraySequence FromItem(WritableContent c)
    {
        return new ArraySequence(c);
    }

    public static ArraySequence FromPair2(WritableContent c, WritableContent e)
    {
        return new ArraySequence(c, e);
    }

    /// <summary>
    /// Null throws here, while FromItemsOrNull returns null and FromKfgArray returns Empty for the
    /// same input.
    /// </summary>
    public static ArraySequence FromItems(WritableContent[] c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("elements");
        }

        if (c.Length < 1)
        {
            return Empty;
        }

        return new ArraySequence(c);
    }

    public static ArraySequence FromItemsOrNull(WritableContent[] c)
    {
        if (c == null)
        {
            return null;
        }

        if (c.Length < 1)
        {
            return Empty;
        }

        return new ArraySequence(c);
    }

    /// <summary>
    /// An input that is already an ArraySequence is returned as is; anything else has its Items
    /// wrapped through CreateInternal.
    /// </summary>
    public static ArraySequence FromKfg(Asn1Collection c)
    {
        if (c is ArraySequence result)
        {
            return result;
        }

        return CreateInternal(c.Items);
    }

    public static ArraySequence FromCnbs(Asn1Vector c)
    {
        if (c.Count < 1)
        {
            return Empty;
        }

        return new ArraySequence(c);
    }

    /// <summary>
    /// Zero-length arrays map to Empty. Longer arrays go to the internal two-argument constructor
    /// with false.
    /// </summary>
    internal static ArraySequence CreateInternal(WritableContent[] c)
    {
        if (c.Length < 1)
        {
            return Empty;
        }

        return new ArraySequence(c, false);
    }

    /// <summary>
    /// Mode 3 keeps the base class result. Any other mode gives a CompositeRecord2 with 0 and 16
    /// over the items converted by ArrayConverter.BindAll(2, Items).
    /// </summary>
    internal override IAppendable CreateVector(int c)
    {
        if (3 == c)
        {
            return base.CreateVector(c);
        }

        return new CompositeRecord2(0, 16, ArrayConverter.BindAll(2, Items));
    }

    /// <summary>
    /// Same mode split as CreateVector, but the caller's e and g replace the fixed 0 and 16.
    /// </summary>
    internal override IAppendable CreateVectorRange(int c, int e, int g)
    {
        if (3 == c)
        {
            return base.CreateVectorRange(c, e, g);
        }

        return new CompositeRecord2(e, g, ArrayConverter.BindAll(2, Items));
    }

    internal override ByteBuffer4 GetEncoding()
    {
        return new ByteChartData(DecodedPayload.ConcatSegments(bxvv()), false);
    }

    internal override PointEncoding GetKeyInfo()
    {
        return CompositeSet.Wrap(this);
    }

    internal override Chain GetObjectId()
    {
        return new PointSeries(false, Items);
    }
}
