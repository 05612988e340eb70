/*
 * Pairs a required sequence of RuleItem values with an optional sequence of ValueReference values,
 * and Open encodes them as a DerSequence of up to two elements. Constructors accept arrays,
 * enumerables or read-only collections, and the static From helpers turn an existing object or a
 * parsed Asn1Collection into an instance.
 */
using System;
using System.Collections.Generic;

internal partial class CombinedRuleSet : WritableContent
{
    private readonly Asn1Collection rules;
    private readonly Asn1Collection extensions;

    /// <summary>
    /// Passes a null extension array on to the two-array constructor.
    /// </summary>
    public CombinedRuleSet(params RuleItem[] array)
        : this(array, (ValueReference[])null)
    {
    }

    public CombinedRuleSet(RuleItem[] array, params ValueReference[] array2)
    {
        this.rules = DerSequence.btpp(array);
        this.extensions = DerSequence.btpq(array2);
    }
    public CombinedRuleSet(IEnumerable<RuleItem> aseq)
        : this(aseq, (IEnumerable<ValueReference>)null)
    {
    }

    public CombinedRuleSet(IEnumerable<RuleItem> aseq, IEnumerable<ValueReference> eseq)
    {
        // A null rule sequence throws ArgumentNullException, while a null extension sequence
        // leaves extensions null.
        if (aseq == null) throw new ArgumentNullException(StringTable.xjd(-301960685));
        this.rules = DerSequence.btpp(Asn1Vector.aguv(aseq));
        if (eseq != null) this.extensions = DerSequence.btpp(Asn1Vector.aguv(eseq));
    }
    public CombinedRuleSet(IReadOnlyCollection<RuleItem> apts, IReadOnlyCollection<ValueReference> epts)
    {
        if (apts == null) throw new ArgumentNullException(StringTable.xjd(-301960696));
        this.rules = DerSequence.btpp(apts);
        if (epts != null) this.extensions = DerSequence.btpp(epts);
    }

    public static CombinedRuleSet FromObject(
        object obj)
    {
        // Null maps to null, and an existing instance comes back as it is; anything else goes
        // through Asn1Collection.FromObject.
        if (obj == null)
        {
            return null;
        }
        CombinedRuleSet ruleSet = obj as CombinedRuleSet;
        if (ruleSet != null)
        {
            return ruleSet;
        }
        return new CombinedRuleSet(Asn1Collection.FromObject(obj));
    }


    public static CombinedRuleSet FromSource(
        CellRangeExpression source,
        bool flag)
    {
        return new CombinedRuleSet(Asn1Collection.FromStream(source, flag));
    }

    public static CombinedRuleSet FromSourceAlt(
        CellRangeExpression source,
        bool flag)
    {
        return new CombinedRuleSet(Asn1Collection.FromStreamOptional(source, flag));
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(2);
        vector.aguv(this.rules);
        // extensions, which may be null, is added with agux rather than aguv.
        vector.agux(this.extensions);
        return new DerSequence(vector);
    }

}
