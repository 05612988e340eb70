/*
 * Holds two required components and encodes them as a DER sequence of the first followed by the
 * second. The static factories accept an existing instance, an arbitrary object or a tagged
 * reference, and route the last two through Asn1Collection.
 */
using System;

internal sealed partial class OperandPair4 : WritableContent
{
    private readonly FunctionWrapper first;
    private readonly BodyBlock second;

    public OperandPair4(FunctionWrapper seq, BodyBlock keyParameters)
    {
        if (seq == null)
            throw new ArgumentNullException(StringTable.xjd(-301976210));
        if (keyParameters == null)
            throw new ArgumentNullException(StringTable.xjd(-301976229));

        this.first = seq;
        this.second = keyParameters;
    }

    /// <summary>
    /// Null yields null and an existing OperandPair4 is returned as is; anything else is first
    /// converted into a collection and a new pair is built from it.
    /// </summary>
    public static OperandPair4 FromObject(object obj)
    {
        if (obj == null)
            return null;

        OperandPair4 pair = obj as OperandPair4;
        if (pair != null)
            return pair;

        return new OperandPair4(Asn1Collection.FromObject(obj));
    }

    public static OperandPair4 FromReference(CellRangeExpression taggedObject, bool isExplicit)
    {
        return new OperandPair4(Asn1Collection.FromStream(taggedObject, isExplicit));
    }

    public static OperandPair4 FromFormula(CellRangeExpression taggedObject, bool isExplicit)
    {
        // Uses Asn1Collection.FromStreamOptional where FromReference uses FromStream.
        return new OperandPair4(Asn1Collection.FromStreamOptional(taggedObject, isExplicit));
    }

    /**
	 * Return the first element 
	 * @return the first element.
	 */
    public FunctionWrapper GetFirstOperand()
    {
        return first;
    }

    public BodyBlock GetSecondOperand()
    {
        return second;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(first, second);
    }
}
