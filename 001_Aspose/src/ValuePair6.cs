/*
 * Holds an algorithm object and two integers stored as Asn1Integer values, and encodes them as a
 * DER sequence in that order. FromObject returns null for null and the same instance for a
 * ValuePair6, and otherwise builds one from an Asn1Collection; the FromSequence variants do the
 * same from a CellRangeExpression and the exp flag.
 */
using System;

internal sealed partial class ValuePair6
    : WritableContent
{
    private readonly ian algorithm;
    private readonly Asn1Integer firstValue;
    private readonly Asn1Integer secondValue;

    public ValuePair6(
        ian algorithm,
        int counter,
        int secondCounter)
    {
        // A null algorithm is rejected up front, while the two counters accept any int.
        if (algorithm == null)
            throw new ArgumentNullException(StringTable.xjd(-301741110));

        this.algorithm = algorithm;
        this.firstValue = Asn1Integer.axft(counter);
        this.secondValue = Asn1Integer.axft(secondCounter);
    }

    public static ValuePair6 FromObject(
        object obj)
    {
        if (obj == null)
            return null;

        if (obj is ValuePair6 p)
        {
            return p;
        }

        return new ValuePair6(Asn1Collection.FromObject(obj));
    }

    public static ValuePair6 FromSequence(
        CellRangeExpression obj,
        bool  exp)
    {
        return new ValuePair6(Asn1Collection.FromStream(obj, exp));
    }

    public static ValuePair6 FromSequenceAlt(
        CellRangeExpression obj,
        bool  exp)
    {
        return new ValuePair6(Asn1Collection.FromStreamOptional(obj, exp));
    }

    public ian GetInner()
    {
        return this.algorithm;
    }

    /// <summary>
    /// Converts the stored Asn1Integer to a BouncyCastle BigInteger through axfv on every call.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger GetFirstValue()
    {
        return this.firstValue.axfv();
    }

    public Org.BouncyCastle.Math.BigInteger GetSecondValue()
    {
        return this.secondValue.axfv();
    }

    /// <summary>
    /// The sequence lists the elements in order: the algorithm first, then the first value, then
    /// the second.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(new WritableContent[]{ algorithm, firstValue, secondValue });
    }
}
