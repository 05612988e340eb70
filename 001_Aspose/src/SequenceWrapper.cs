/*
 * Wraps a non-null Asn1Collection as WritableContent. Factory methods accept an existing wrapper,
 * a FilterFactory whose first element is the collection, or anything Asn1Collection.FromObject
 * takes. FindEntries scans the items as ExprBinding values and keeps those whose primary
 * identifier matches an OID. The static fields re-expose identifiers from other tables under
 * ordinal names.
 */
using System;
using System.Collections.Generic;

internal sealed class SequenceWrapper
    : WritableContent
{
    private readonly Asn1Collection sequence;

    public SequenceWrapper(Asn1Collection sequence)
    {
        // A null collection raises ArgumentNullException, so sequence is never null afterwards.
        this.sequence = sequence ?? throw new ArgumentNullException(StringTable.Get(-301759833));
    }

    public static readonly ObjectIdentifier PrimaryOid = ChartRecordKeys.ChartKey092;
    public static readonly ObjectIdentifier SecondaryOid = ChartRecordKeys.ChartKey093;
    public static readonly ObjectIdentifier TertiaryOid = ChartRecordKeys.ChartKey094;
    public static readonly ObjectIdentifier QuaternaryOid = BinaryKeyProvider.ThirdOid;
    public static readonly ObjectIdentifier QuinaryOid = BinaryKeyProvider.SecondOid;
    public static readonly ObjectIdentifier SenaryOid = BinaryKeyProvider.FirstOid;
    public static readonly ObjectIdentifier SeptenaryOid = OidTable.SecondOid;
    public static readonly ObjectIdentifier OctonaryOid = OidTable.FirstOid;
    public static readonly ObjectIdentifier NonaryOid = CoreMembers.MainOid;
    public static readonly ObjectIdentifier DenaryOid = ChartRecordKeys.ChartKey031;
    public static readonly ObjectIdentifier UndenaryOid = ChartRecordKeys.ChartKey032;

    /// <summary>
    /// Null maps to null and an existing wrapper comes back unchanged. A FilterFactory's first
    /// element is cast to Asn1Collection, which throws InvalidCastException if it is not one.
    /// </summary>
    public static SequenceWrapper FromObject(object obj)
    {
        if (obj == null)
            return null;
        SequenceWrapper wrapper = obj as SequenceWrapper;
        if (wrapper != null)
            return wrapper;
        FilterFactory filter = obj as FilterFactory;
        if (filter != null)
            return new SequenceWrapper((Asn1Collection)filter.GetElements()[0]);

        return new SequenceWrapper(Asn1Collection.FromObject(obj));
    }

    public static SequenceWrapper FromSequence(CellRangeExpression obj, bool explicitly)
    {
        return new SequenceWrapper(Asn1Collection.FromStream(obj, explicitly));
    }

    public static SequenceWrapper FromSequenceRaw(CellRangeExpression obj, bool explicitly)
    {
        return new SequenceWrapper(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    /// <summary>
    /// Gives a new list in sequence order, empty when nothing matches. Every match is kept,
    /// including repeats.
    /// </summary>
    public IList<ExprBinding> FindEntries(ObjectIdentifier oid)
    {
        List<ExprBinding> entries = new List<ExprBinding>();
        this.CollectEntries(oid, entries);
        return entries;
    }

    private void CollectEntries(ObjectIdentifier oid, List<ExprBinding> entries)
    {
        foreach (WritableContent item in sequence)
        {
            // Every item must convert through ExprBinding.FromObject, not just the matching ones.
            ExprBinding binding = ExprBinding.FromObject(item);
            if (binding.GetPrimary().IsSameAs((BinaryObject)oid))
                entries.Add(binding);
        }
    }

    public override BinaryObject Open()
    {
        // The wrapped collection itself is returned, not a copy.
        return sequence;
    }
}
