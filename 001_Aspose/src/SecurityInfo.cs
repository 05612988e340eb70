/*
 * Holds an ASN.1 structure made of an algorithm element plus optional parameters and optional
 * data, and encodes it as a DER sequence. The static factories return null, return an existing
 * instance unchanged, or wrap a parsed collection. When they wrap a collection, the whole
 * collection becomes the algorithm, and parameters and optional data stay null.
 */
using System;

internal sealed class SecurityInfo : WritableContent
{
    private readonly ElementCollection3 algorithm;

    private readonly AlgorithmParams parameters;

    private readonly OptionalData optional;

    public SecurityInfo(ElementCollection3 algorithm)
        : this(algorithm, null, null)
    {
    }

    public SecurityInfo(ElementCollection3 algorithm, AlgorithmParams parameters)
        : this(algorithm, parameters, null)
    {
    }

    public SecurityInfo(ElementCollection3 algorithm, OptionalData optional)
        : this(algorithm, null, optional)
    {
    }

    public SecurityInfo(ElementCollection3 algorithm, AlgorithmParams parameters, OptionalData optional)
    {
        this.algorithm = algorithm;
        this.parameters = parameters;
        this.optional = optional;
    }

    public static SecurityInfo FromObject(object obj)
    {
        // A null input yields null here, whereas FromEncodable throws on null.
        if (obj == null)
        {
            return null;
        }

        if (obj is SecurityInfo result)
        {
            return result;
        }

        return new SecurityInfo(Asn1Collection.FromObject(obj));
    }

    public static SecurityInfo FromEncoded(CellRangeExpression obj, bool isExplicit)
    {
        return new SecurityInfo(Asn1Collection.FromStream(obj, isExplicit));
    }

    public static SecurityInfo FromEncodable(WritableContent obj)
    {
        if (obj == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301740823));
        }

        if (obj is SecurityInfo result)
        {
            return result;
        }

        // Yields null instead of an instance when FromItem produces no collection.
        Asn1Collection collection = Asn1Collection.FromItem(obj);
        if (collection == null)
        {
            return null;
        }

        return new SecurityInfo(collection);
    }

    public static SecurityInfo FromEncodedOptional(CellRangeExpression obj, bool isExplicit)
    {
        return new SecurityInfo(Asn1Collection.FromStreamOptional(obj, isExplicit));
    }

    public ElementCollection3 GetAlgorithm()
    {
        return algorithm;
    }

    public AlgorithmParams GetParameters()
    {
        return parameters;
    }

    public OptionalData GetOptional()
    {
        return optional;
    }

    public override BinaryObject Open()
    {
        // A capacity of 3 fits the algorithm plus the two optional entries. Parameters and
        // optional data are added under tag numbers 0 and 1, each with false as the first
        // argument.
        Asn1Vector vector = new Asn1Vector(3);
        vector.agux(algorithm);
        vector.aguv(false, 0, parameters);
        vector.aguv(false, 1, optional);
        return new DerSequence(vector);
    }
}
