/*
 * Builds an ASN.1 parameter structure from a domain whose curve passes the Koblitz-curve check,
 * and writes it back out as a DER sequence. The constructor turns the field's exponent list into
 * field parameters. It keeps the generator as an integer, the encoded infinity point, the order
 * and the compressed base point, and sets the version to the default zero. The static From methods
 * return an existing instance as is and otherwise build one from an ASN.1 collection.
 */
using System;

internal sealed partial class KeyPairParameters
    : WritableContent
{
    private readonly Asn1Integer version;
    private readonly CurveParameters4 fieldParameters;

    private readonly Asn1Integer coefficientA;

    private readonly BodyBlock coefficientB;
    private readonly Asn1Integer order;

    private readonly BodyBlock basePoint;

    public KeyPairParameters(
        EcDomain2 sequence)
    {
        Curve spec = sequence.GetCurve();
        if (!PointMath.IsKoblitzCurve(spec))
            throw new ArgumentException(StringTable.GetString(-301733739), StringTable.GetString(-301733656));

        // Only exponent lists of length 3 or 5 are accepted. For length 3, for example {10, 20,
        // 30}, it passes 30 then 20. For length 5 it passes the last entry first, then entries 1
        // to 3. Any other length throws.
        int[] ks = ((ElementBase)spec.GetCurve()).Exponent().GetExponents();
        if (ks.Length == 3)
        {
            fieldParameters = new CurveParameters4(ks[2], ks[1]);
        }
        else if (ks.Length == 5)
        {
            fieldParameters = new CurveParameters4(ks[4], ks[1], ks[2], ks[3]);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString(-301733659), StringTable.GetString(-301733842));
        }

        this.coefficientA = new Asn1Integer(spec.GetGenerator().ToBigInteger());
        this.coefficientB = new BigIntegerValue(spec.GetInfinityPoint().GetEncoded());

        this.order = new Asn1Integer(sequence.GetOrder());
        this.basePoint = new BigIntegerValue(BinaryCurvePointCompression.Compress(sequence.GetBasePoint()));
        // defaultVersion is static and is set before any instance is constructed, so this line
        // never reads null.
        this.version = defaultVersion;
    }
    private static readonly Asn1Integer defaultVersion = Asn1Integer.Zero;

    /// <summary>
    /// Null input gives null instead of an exception, unlike FromAsn1Primitive.
    /// </summary>
    public static KeyPairParameters FromObject(object obj)
    {
        if (obj == null)
            return null;

        KeyPairParameters existing = obj as KeyPairParameters;
        if (existing != null)
            return existing;

        return new KeyPairParameters(Asn1Collection.FromObject(obj));
    }

    public static KeyPairParameters FromEncoding(CellRangeExpression obj, bool isExplicit)
    {
        return new KeyPairParameters(Asn1Collection.FromStream(obj, isExplicit));
    }

    /// <summary>
    /// Throws on null input, and returns null when the item cannot be read as a collection.
    /// </summary>
    public static KeyPairParameters FromAsn1Primitive(WritableContent obj)
    {
        if (obj == null)
            throw new System.ArgumentNullException(StringTable.GetString(-301733872));
        if (obj is KeyPairParameters)
            return (KeyPairParameters)obj;

        Asn1Collection asn1 = Asn1Collection.FromItem(obj);
        if (asn1 != null)
            return new KeyPairParameters(asn1);

        return null;
    }

    public static KeyPairParameters FromEncodingLenient(CellRangeExpression obj, bool isExplicit)
    {
        return new KeyPairParameters(Asn1Collection.FromStreamOptional(obj, isExplicit));
    }

    public CurveParameters4 GetCurve()
    {
        return fieldParameters;
    }

    /// <summary>
    /// Go by what is returned: this gives the integer made from the generator, and the getters
    /// below likewise return values other than the ones their names suggest.
    /// </summary>
    public Asn1Integer GetXCoord()
    {
        return coefficientA;
    }

    public BodyBlock GetYCoord()
    {
        return coefficientB;
    }

    public Asn1Integer GetZCoord()
    {
        return order;
    }

    public BodyBlock GetOrder()
    {
        return basePoint;
    }

    public override BinaryObject Open()
    {
        // The version is written under explicit tag 0 only when it differs from zero. It is
        // followed by the field parameters, the generator integer, the infinity encoding, the
        // order and the base point, in that order.
        Asn1Vector v = new Asn1Vector(6);
        if (!defaultVersion.IsSameAs(version))
        {
            v.Add(new TaggedObject(true, 0, version));
        }
        v.Add(fieldParameters);
        v.Add(coefficientA);
        v.Add(coefficientB);
        v.Add(order);
        v.Add(basePoint);
        return new DerSequence(v);
    }
}
