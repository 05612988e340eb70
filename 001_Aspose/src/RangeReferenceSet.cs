/*
 * Groups four required parts, a FunctionWrapper, two BodyBlock values and an Asn1Integer, and
 * encodes them as a DER sequence in that order. The four-argument constructor rejects any null
 * part. The static factories instead pass an Asn1Collection to a one-argument constructor.
 * FromObject returns null for null and returns an existing RangeReferenceSet as it is; any other
 * object is converted through Asn1Collection.FromObject. The getters return the stored references.
 */
using System;
using Aspose.Cells.Utility;

internal sealed partial class RangeReferenceSet : WritableContent
{
    private readonly FunctionWrapper source;
    private readonly BodyBlock firstBound;
    private readonly BodyBlock secondBound;
    private readonly Asn1Integer options;
    public RangeReferenceSet(FunctionWrapper seqOf, BodyBlock faceValue, BodyBlock realM, Asn1Integer verifier)
    {
        source = seqOf ?? throw new ArgumentNullException(StringTable.xjd(-301971489));
        firstBound = faceValue ?? throw new ArgumentNullException(StringTable.xjd(-301971500));
        secondBound = realM ?? throw new ArgumentNullException(StringTable.xjd(-301971519));
        options = verifier ?? throw new ArgumentNullException(StringTable.xjd(-301971650));
    }
    public static RangeReferenceSet FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        RangeReferenceSet result = obj as RangeReferenceSet;
        if (result != null)
        {
            return result;
        }
        return new RangeReferenceSet(Asn1Collection.FromObject(obj));
    }

    public static RangeReferenceSet FromReference(CellRangeExpression seq, bool isExplicit)
    {
        return new RangeReferenceSet(Asn1Collection.FromStream(seq, isExplicit));
    }

    /// <summary>
    /// Differs from FromReference only in reading through Asn1Collection.FromStreamOptional instead
    /// of FromStream.
    /// </summary>
    public static RangeReferenceSet FromCellReference(CellRangeExpression seq, bool isExplicit)
    {
        return new RangeReferenceSet(Asn1Collection.FromStreamOptional(seq, isExplicit));
    }

    public FunctionWrapper GetSource()
    {
        return source;
    }

    public BodyBlock GetFirstBound()
    {
        return firstBound;
    }

    public BodyBlock GetSecondBound()
    {
        return secondBound;
    }

    public Asn1Integer GetOptions()
    {
        return options;
    }

    public override BinaryObject Open()
    {
        // The array order fixes the encoded element order: source, firstBound, secondBound,
        // options. Reordering it changes the output.
        return new DerSequence(new WritableContent[] { source, firstBound, secondBound, options });
    }
}
