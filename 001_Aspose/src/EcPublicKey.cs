/*
 * Holds an elliptic-curve public key as an encoded point plus an optional integer parameter, and
 * turns it into a DER sequence when written. Factory methods accept an existing instance, an
 * arbitrary object or an ASN.1 stream, and route the last two through construction from an
 * Asn1Collection.
 */
using Org.BouncyCastle.Math;

internal sealed partial class EcPublicKey : WritableContent
{
    private readonly Asn1Integer parameters;
    private readonly BodyBlock point;

    public EcPublicKey(byte[] encodedPoint)
    {
        // Without a parameter, GetFieldOrder returns null and Open writes a one-element sequence.
        parameters = null;
        point = BigIntegerValue.Create(encodedPoint);
    }

    public EcPublicKey(int parameterValue, byte[] encodedPoint)
    {
        parameters = Asn1Integer.FromInt(parameterValue);
        point = BigIntegerValue.Create(encodedPoint);
    }

    public static EcPublicKey FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        // An object that is already a key is returned as the same instance, not rebuilt.
        EcPublicKey key = value as EcPublicKey;
        if (key != null)
        {
            return key;
        }
        return new EcPublicKey(Asn1Collection.FromObject(value));
    }

    public static EcPublicKey FromAsn1Sequence(CellRangeExpression source, bool explicitTagging)
    {
        return new EcPublicKey(Asn1Collection.FromStream(source, explicitTagging));
    }

    public static EcPublicKey FromAsn1Point(CellRangeExpression source, bool explicitTagging)
    {
        // Same as FromAsn1Sequence except that it reads through FromStreamOptional.
        return new EcPublicKey(Asn1Collection.FromStreamOptional(source, explicitTagging));
    }

    public BigInteger GetFieldOrder()
    {
        return parameters?.GetValue();
    }

    public Asn1Integer GetParameters()
    {
        return parameters;
    }

    public BodyBlock GetPoint()
    {
        return point;
    }

    public byte[] GetEncodedPoint()
    {
        return ArrayCopier.Clone(point.GetBytes());
    }

    public override BinaryObject Open()
    {
        if (parameters != null)
        {
            // When present, the parameter comes before the point, so the sequence has one or two
            // elements.
            return new DerSequence(parameters, point);
        }
        return new DerSequence(point);
    }
}
