/*
 * Builds and encodes the field identifier of an elliptic curve as a sequence holding the field
 * type's object identifier and its parameters. A prime field stores the prime as one integer. A
 * characteristic-two field stores a sequence of m followed by the basis identifier and its
 * exponents. The static factories either return an existing instance or build one from a parsed
 * collection. Open re-encodes the pair on every call.
 */
using System;
using Org.BouncyCastle.Math;

/// <remarks>ASN.1 field identifier of an elliptic curve: either a prime field
/// or a characteristic-two field with a trinomial or pentanomial basis.</remarks>
internal sealed partial class AlgorithmIdentifier : WritableContent
{
    private readonly ObjectIdentifier algorithm;
    private readonly BinaryObject parameters;

    public AlgorithmIdentifier(
        BigInteger primeP)
    {
        algorithm = AttributeKeyProvider.PrimeField;
        parameters = new Asn1Integer(primeP);
    }

    public AlgorithmIdentifier(
        int m,
        int k1)
        : this(m, k1, 0, 0)
    {
    }

    /// <summary>
    /// The basis is chosen by k2. With k2 zero the field is a trinomial and only k1 is stored, so
    /// (233, 74, 0, 0) gives m = 233 with trinomial exponent 74. Otherwise k1 &lt; k2 &lt; k3 must
    /// hold, and (163, 3, 6, 7) gives a pentanomial with exponents 3, 6 and 7.
    /// </summary>
    public AlgorithmIdentifier(
        int m,
        int k1,
        int k2,
        int k3)
    {
        algorithm = AttributeKeyProvider.CharacteristicTwoField;
        Asn1Vector fieldParameters = new Asn1Vector(3);
        fieldParameters.Add(Asn1Integer.ValueOf(m));

        if (k2 == 0)
        {
            // A trinomial has a single middle exponent, so a nonzero k3 without k2 is rejected.
            if (k3 != 0)
                throw new ArgumentException(StringTable.GetString(-301778340));

            fieldParameters.Add(AttributeKeyProvider.TrinomialBasis, Asn1Integer.ValueOf(k1));
        }
        else
        {
            // Pentanomial exponents must be strictly increasing. Equal or out-of-order values such
            // as (3, 6, 6) throw the same argument exception as the trinomial check.
            if (k2 <= k1 || k3 <= k2)
                throw new ArgumentException(StringTable.GetString(-301778340));

            fieldParameters.Add(AttributeKeyProvider.PentanomialBasis, new DerSequence(new WritableContent[]
            {
                Asn1Integer.ValueOf(k1),
                Asn1Integer.ValueOf(k2),
                Asn1Integer.ValueOf(k3)
            }));
        }

        parameters = new DerSequence(fieldParameters);
    }

    /// <summary>
    /// Null yields null rather than an exception. Any other object that is not already an
    /// identifier is handed to Asn1Collection.FromObject for conversion.
    /// </summary>
    public static AlgorithmIdentifier FromObject(
        object obj)
    {
        if (obj == null)
        {
            return null;
        }

        AlgorithmIdentifier identifier = obj as AlgorithmIdentifier;
        if (identifier != null)
        {
            return identifier;
        }

        return new AlgorithmIdentifier(Asn1Collection.FromObject(obj));
    }

    public static AlgorithmIdentifier FromEncoded(
        CellRangeExpression source,
        bool explicitly)
    {
        return new AlgorithmIdentifier(Asn1Collection.FromStream(source, explicitly));
    }

    /// <summary>
    /// Unlike FromObject, a null argument throws here. Content that is neither an identifier nor
    /// convertible to a collection gives null.
    /// </summary>
    public static AlgorithmIdentifier FromAsn1Object(
        WritableContent content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301777992));
        }

        AlgorithmIdentifier identifier = content as AlgorithmIdentifier;
        if (identifier != null)
        {
            return identifier;
        }

        Asn1Collection collection = Asn1Collection.FromItem(content);
        if (collection != null)
        {
            return new AlgorithmIdentifier(collection);
        }

        return null;
    }

    public static AlgorithmIdentifier ParseEncoded(
        CellRangeExpression source,
        bool explicitly)
    {
        return new AlgorithmIdentifier(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public ObjectIdentifier GetAlgorithm()
    {
        return algorithm;
    }

    public ObjectIdentifier GetAlgorithmId()
    {
        return algorithm;
    }

    public BinaryObject GetParameters()
    {
        return parameters;
    }

    public override BinaryObject Open()
    {
        // The encoded sequence is always the field type identifier first, then the parameters: an
        // integer for a prime field, or a sequence for a characteristic-two field.
        return new DerSequence(algorithm, parameters);
    }
}
