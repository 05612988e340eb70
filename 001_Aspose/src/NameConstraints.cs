/*
 * Holds the optional permitted and excluded subtree sequences of a name-constraints value and
 * encodes them as a DER sequence whose members carry context tags 0 and 1. The address-entry
 * constructors wrap arrays, lists or read-only collections in SubtreeSequence and keep a null
 * argument as null, so either part may be absent. The static From methods build an instance from
 * parsed ASN.1 input through Asn1Collection. Getters return each part either as the
 * SubtreeSequence itself or converted by ToCollection.
 */
using System.Collections.Generic;

/// <summary>
/// The NameConstraints object -
/// <pre>
/// NameConstraints ::= SEQUENCE {
///      permittedSubtrees       [0]     GeneralSubtrees OPTIONAL,
///      excludedSubtrees        [1]     GeneralSubtrees OPTIONAL }
/// </pre>
/// </summary>
internal sealed partial class NameConstraints
    : WritableContent
{
    private readonly SubtreeSequence permitted;
    private readonly SubtreeSequence excluded;

    public NameConstraints(SubtreeSequence permitted, SubtreeSequence excluded)
    {
        this.permitted = permitted;
        this.excluded = excluded;
    }

    [System.Obsolete("Use 'GeneralSubtrees' constructor")]
    public NameConstraints(AddressEntry[] permitted, AddressEntry[] excluded)
    {
        this.permitted = permitted == null ? null : new SubtreeSequence(permitted);
        this.excluded = excluded == null ? null : new SubtreeSequence(excluded);
    }

    [System.Obsolete("Use 'GeneralSubtrees' constructor")]
    public NameConstraints(IList<AddressEntry> permitted, IList<AddressEntry> excluded)
    {
        // The cast selects SubtreeSequence's IEnumerable overload for the list.
        this.permitted = permitted == null ? null : new SubtreeSequence((IEnumerable<AddressEntry>)permitted);
        this.excluded = excluded == null ? null : new SubtreeSequence((IEnumerable<AddressEntry>)excluded);
    }

    [System.Obsolete("Use 'GeneralSubtrees' constructor")]
    public NameConstraints(IReadOnlyCollection<AddressEntry> permitted, IReadOnlyCollection<AddressEntry> excluded)
    {
        this.permitted = permitted == null ? null : new SubtreeSequence(permitted);
        this.excluded = excluded == null ? null : new SubtreeSequence(excluded);
    }

    /// <summary>
    /// Null maps to null, and an existing instance is returned unchanged. Anything else is
    /// converted by Asn1Collection.FromObject, which decides what input it accepts.
    /// </summary>
    public static NameConstraints FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        NameConstraints constraints = obj as NameConstraints;
        if (constraints != null)
        {
            return constraints;
        }
        return new NameConstraints(Asn1Collection.FromObject(obj));
    }

    /// <summary>
    /// Both factories read a collection from the tagged object; they differ only in that this one
    /// uses FromStream and the next uses FromStreamOptional.
    /// </summary>
    public static NameConstraints FromPermitted(CellRangeExpression taggedObject, bool declaredExplicit)
    {
        return new NameConstraints(Asn1Collection.FromStream(taggedObject, declaredExplicit));
    }

    public static NameConstraints FromExcluded(CellRangeExpression taggedObject, bool declaredExplicit)
    {
        return new NameConstraints(Asn1Collection.FromStreamOptional(taggedObject, declaredExplicit));
    }

    public Asn1Collection GetPermittedSequence()
    {
        // Null when the permitted part is absent; otherwise whatever ToCollection returns.
        return permitted?.ToCollection();
    }

    public SubtreeSequence PermittedSubtrees()
    {
        return permitted;
    }

    public Asn1Collection GetExcludedSequence()
    {
        return excluded?.ToCollection();
    }

    public SubtreeSequence ExcludedSubtrees()
    {
        return excluded;
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(2);
        // Permitted goes under tag 0 and excluded under tag 1, in that order; both calls pass
        // false as AddTagged's first argument.
        vector.AddTagged(false, 0, permitted);
        vector.AddTagged(false, 1, excluded);
        return new DerSequence(vector);
    }
}
