/*
 * Wraps an ASN.1 sequence together with an array of name components, and tests or combines sets of
 * such keys by comparing those arrays. Equality and hashing use only the sequence, so two keys
 * with equal sequences count as equal even when their name arrays differ. ContainsPrefixMatch asks
 * whether some set member is a leading prefix of a key. FromSources narrows a set by keeping the
 * longer key of each related pair. AddMinimal widens a set by keeping only the shortest prefixes.
 */
using System;
using System.Collections.Generic;

internal readonly partial struct PathKey : IEquatable<PathKey>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Asn1Collection sequence;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly cre[] name;

    private PathKey(Asn1Collection sequence, cre[] name)
    {
        this.sequence = sequence;
        this.name = name;
    }

    /// <summary>
    /// Uses the static object.Equals on the sequences, which treats two null sequences as equal;
    /// GetHashCode gives 0 for a null sequence, so hashing stays consistent with this.
    /// </summary>
    public bool Equals(PathKey other)
    {
        return Equals(sequence, other.sequence);
    }

    public override bool Equals(object obj)
    {
        if (obj is PathKey)
        {
            PathKey other = (PathKey)obj;
            return Equals(other);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return sequence != null ? sequence.GetHashCode() : 0;
    }

    public override string ToString()
    {
        return sequence?.ToString();
    }

    /// <summary>
    /// Returns true when some member is a leading prefix of dname or equal to it. For example,
    /// member [A,B] matches dname [A,B,C] but not [B,A,C]. When CipherModes.blcm(CipherModes.blci,
    /// false) returns true, the order-free test in ContainsSuffixMatch is used instead.
    /// </summary>
    internal static bool ContainsPrefixMatch(HashSet<PathKey> set, PathKey dname)
    {
        if (CipherModes.blcm(CipherModes.blci, false))
            return ContainsSuffixMatch(set, dname);
        
        foreach (PathKey item in set)
        {
            if (ContainsInternal(dname, item))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when some member has no more components than dname and each of its components
    /// matches a component of dname at any position; for example, member [B,A] matches dname
    /// [A,B,C].
    /// </summary>
    internal static bool ContainsSuffixMatch(HashSet<PathKey> set, PathKey dname)
    {
        foreach (PathKey item in set)
        {
            if (Contains(dname, item))
                return true;
        }

        return false;
    }

    /// <summary>
    /// True only when dname2 is nonempty, no longer than dname1, and matches dname1 component by
    /// component from index 0; an empty dname2 never matches.
    /// </summary>
    private static bool ContainsInternal(PathKey dname1, PathKey dname2)
    {
        cre[] names1 = dname1.name;
        cre[] names2 = dname2.name;

        if (names2.Length < 1)
            return false;

        if (names2.Length > names1.Length)
            return false;

        for (int i = 0; i < names2.Length; i++)
        {
            if (!eho.arel(names2[i], names1[i]))
                return false;
        }

        return true;
    }

    private static bool Contains(PathKey dname1, PathKey dname2)
    {
        cre[] names1 = dname1.name;
        cre[] names2 = dname2.name;

        if (names2.Length < 1)
            return false;

        if (names2.Length > names1.Length)
            return false;

        return Contains(names1, names2);
    }

    /// <summary>
    /// One component of h may satisfy several components of n, so repeated components in n are not
    /// counted separately.
    /// </summary>
    private static bool Contains(cre[] h, cre[] n)
    {
        foreach (cre value in n)
        {
            if (!Contains(value, h))
                return false;
        }
        return true;
    }

    private static bool Contains(cre ev, cre[] ep)
    {
        foreach (cre value in ep)
        {
            if (Contains(ev, value))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Components must have equal ahfy() values and matching lel() objects. When ahfy() is 1 and
    /// e's lel() is ConfigDefaults.bsbw, ep's value read as a BinaryValue must start with the name
    /// of the gjd opened from e. If either conversion yields null, the test falls back to eho.arel.
    /// </summary>
    private static bool Contains(cre e, cre ep)
    {
        if (e.ahfy() != ep.ahfy())
            return false;

        di es = e.ahfz();
        di eu = ep.ahfz();

        if (!es.lel().IsSameAs((BinaryObject)eu.lel()))
            return false;

        if (e.ahfy() == 1 && es.lel().IsSameAs((BinaryObject)ConfigDefaults.bsbw))
        {
            BinaryValue text = BinaryValue.FromValue(eu.lem());
            if (text != null)
            {
                gjd other = es.lem().Open() as gjd;
                if (other != null)
                {
                    return StringHelpers.StartsWithText(text.ToStringValue(), other.Name());
                }
            }
        }

        return eho.arel(e, ep);
    }

    /// <summary>
    /// Compares the shared leading components and describes dname1 relative to dname2. For example,
    /// [A,B,C] against [A,B] gives Longer, [A] against [A,B] gives Shorter, and [A,X] against
    /// [A,B], or any empty array, gives Unrelated.
    /// </summary>
    private static PrefixRelation CheckDnNameContains(PathKey dname1, PathKey dname2)
    {
        cre[] names1 = dname1.name;
        cre[] names2 = dname2.name;

        int len1 = names1.Length;
        int len2 = names2.Length;

        if (len1 < 1 || len2 < 1)
            return PrefixRelation.Unrelated;

        int l = len1 < len2 ? len1 : len2;

        for (int i = 0; i < l; i++)
        {
            if (!eho.arel(names1[i], names2[i]))
                return PrefixRelation.Unrelated;
        }

        if (len1 == len2)
            return PrefixRelation.Equal;

        if (len1 >= len2)
            return PrefixRelation.Longer;

        return PrefixRelation.Shorter;
    }

    /// <summary>
    /// A null ic places no limit, so every name from ccs is added, while an empty ic yields an
    /// empty set. Otherwise the more specific key of each related pair is kept: item [A] with dname
    /// [A,B] adds [A,B], item [A,B] with dname [A] adds [A,B], and unrelated pairs add nothing.
    /// </summary>
    internal static HashSet<PathKey> FromSources(HashSet<PathKey> ic, HashSet<AddressEntry> ccs)
    {
        HashSet<PathKey> set = new HashSet<PathKey>();

        foreach (AddressEntry entry in ccs)
        {
            PathKey dname = GetDnName(Asn1Collection.FromObject(entry.lzp().boaz()));
            if (ic == null)
            {
                set.Add(dname);
                continue;
            }

            foreach (PathKey item in ic)
            {
                switch (CheckDnNameContains(item, dname))
                {
                    case PrefixRelation.Equal:
                    case PrefixRelation.Longer:
                        set.Add(item);
                        break;
                    case PrefixRelation.Shorter:
                        set.Add(dname);
                        break;
                }
            }
        }

        return set;
    }

    /// <summary>
    /// Changes ic in place. dobj is skipped when a member already equals it or is a prefix of it.
    /// Members that dobj is a prefix of are replaced, so {[A,B]} plus [A] becomes {[A]}. A null ic
    /// yields a new one-element set.
    /// </summary>
    internal static HashSet<PathKey> AddMinimal(HashSet<PathKey> ic, PathKey dobj)
    {
        if (ic == null)
            return new HashSet<PathKey> { dobj };

        List<PathKey> remove = null;

        foreach (PathKey item in ic)
        {
            switch (CheckDnNameContains(item, dobj))
            {
                case PrefixRelation.Equal:
                case PrefixRelation.Shorter:
                    return ic;
                case PrefixRelation.Longer:
                    remove = remove ?? new List<PathKey>();
                    remove.Add(item);
                    break;
            }
        }

        // Removal waits until the loop ends, because changing a HashSet while enumerating it
        // throws InvalidOperationException.
        if (remove != null)
        {
            foreach (PathKey item in remove)
            {
                ic.Remove(item);
            }
        }

        ic.Add(dobj);
        return ic;
    }
}
