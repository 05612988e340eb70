/*
 * Pairs a required range with an optional issuer and an optional chain of members, and encodes
 * them as a DER sequence. Instances come from the constructor, or from FromObject, FromParts and
 * FromPartsChecked, which build one from an existing object or a collection. Open adds the range
 * first, then hands issuer and members to the vector together.
 */
using System;
using System.Collections.Concurrent;

internal sealed partial class ChainLink : WritableContent
{
    private readonly CellRange4 range;
    private readonly Issuer issuer;
    private readonly Asn1Collection members;

    public ChainLink(CellRange4 range, Issuer issuer, ChainMember[] chain)
    {
        this.range = range ?? throw new ArgumentNullException(StringTable.xjd(-301988688));
        this.issuer = issuer;
        // A null chain leaves members null; otherwise the whole chain is wrapped in one
        // DerSequence.
        DerSequence sequence; if (chain != null){WritableContent[] items = chain; sequence = new DerSequence(items);} else {sequence = null; }
        this.members = sequence;
    }

    public static ChainLink FromObject(object c)
    {
        if (c == null)
        {
            return null;
        }
        // An object that is already a ChainLink is returned as it is, without being rebuilt.
        ChainLink e = c as ChainLink;
        if (e != null)
        {
            return e;
        }
        return new ChainLink(Asn1Collection.FromObject(c));
    }

    public static ChainLink FromParts(CellRangeExpression c, bool e)
    {
        return new ChainLink(Asn1Collection.FromStream(c, e));
    }

    public static ChainLink FromPartsChecked(CellRangeExpression c, bool e)
    {
        return new ChainLink(Asn1Collection.FromStreamOptional(c, e));
    }

    public CellRange4 GetPrimary()
    {
        return this.range;
    }

    public Issuer GetSecondary()
    {
        return this.issuer;
    }

    public Issuer GetSecondaryAlias()
    {
        return this.issuer;
    }

    public override BinaryObject Open()
    {
        Asn1Vector c = new Asn1Vector(3);
        c.aguv((WritableContent)this.range);
        c.agux((WritableContent)this.issuer, (WritableContent)this.members);
        return new DerSequence(c);
    }
}
