/*
 * Holds a name and two integers, p and q, as ASN.1 values and writes them as a three-element DER
 * sequence in the order name, p, q. Instances come from the constructor, from an existing
 * instance, or from a parsed collection, and the getters turn the stored integers back into
 * BigInteger values.
 */
using Org.BouncyCastle.Math;

internal sealed partial class DomainParameters4 : WritableContent
{
    private readonly BinaryValue name;

    private readonly Asn1Integer p;

    private readonly Asn1Integer q;

    public DomainParameters4(string name, int p, int q)
    {
        this.name = new BinaryValue(name, strict: true);
        this.p = Asn1Integer.axft(p);
        this.q = Asn1Integer.axft(q);
    }

    /// <summary>
    /// Null gives null and an existing instance is returned as is, so only other objects are
    /// converted through Asn1Collection.
    /// </summary>
    public static DomainParameters4 FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        if (obj is DomainParameters4 result)
        {
            return result;
        }

        return new DomainParameters4(Asn1Collection.FromObject(obj));
    }

    public static DomainParameters4 FromSequence(CellRangeExpression expression, bool explicitly)
    {
        return new DomainParameters4(Asn1Collection.FromStream(expression, explicitly));
    }

    public static DomainParameters4 FromSequenceStrict(CellRangeExpression expression, bool explicitly)
    {
        return new DomainParameters4(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public string GetName()
    {
        return name.ToStringValue();
    }

    public BigInteger GetP()
    {
        return p.axfv();
    }

    public BigInteger GetQ()
    {
        return q.axfv();
    }

    public override BinaryObject Open()
    {
        // The element order here sets the encoded layout, so it must match whatever parses the
        // sequence back into an instance.
        return new DerSequence(new WritableContent[3] { name, p, q });
    }
}
