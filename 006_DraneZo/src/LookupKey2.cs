/*
 * An immutable key made of a QualifiedName and a NullableText qualifier, where equality and the
 * hash both use exactly these two fields. Both Create overloads replace a null qualifier with
 * NullableText.Null. One overload constructs a new key and the other leaves creation to a
 * NameTable5 through criv. The three qualifier getters read fields of the name's Data().
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class LookupKey2 : IEquatable<LookupKey2>
{
    private readonly QualifiedName name;
    private readonly NullableText qualifier;

    private LookupKey2(QualifiedName name, NullableText qualifier)
    {
        this.name = name;
        this.qualifier = qualifier;
    }

    public static LookupKey2 Create(QualifiedName n, NullableText d, NameTable5 table)
    {
        // Because of this normalisation, Matches can call Equals on the qualifier with no null
        // check.
        if (d == null)
            d = NullableText.Null;

        return table.criv(n, d);
    }

    public static LookupKey2 Create(QualifiedName n, NullableText d)
    {
        if (d == null)
            d = NullableText.Null;

        return new LookupKey2(n, d);
    }

    internal NullableText GetFirstQualifier()
    {
        var n = this;
        var result = n.name.Data().axcw;

        return result;
    }

    internal NullableText GetSecondQualifier()
    {
        var n = this;
        var result = n.name.Data().axcx;

        return result;
    }

    internal NullableText GetThirdQualifier()
    {
        var n = this;
        var result = n.name.Data().axcv;

        return result;
    }

    internal NullableText GetQualifier()
    {
        var n = this;
        var result = n.qualifier;

        return result;
    }

    public QualifiedName GetScope()
    {
        var n = this;
        var result = n.name;

        return result;
    }

    public bool Equals(LookupKey2 other)
    {
        if (object.ReferenceEquals(this, other))
            return true;

        if ((object)other == null)
            return false;

        return Matches(this, other.name, other.qualifier);
    }

    /// <summary>
    /// value is tested through the name's MatchesValue, not against the stored qualifier.
    /// </summary>
    public bool MatchesQualifier(NullableText value)
    {
        var n = this;
        var result = n.name.MatchesValue(value);

        return result;
    }

    /// <summary>
    /// Null gives false, the same reference gives true, and any object that is not a LookupKey2
    /// gives false before the fields are compared.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (object.ReferenceEquals(this, obj))
            return true;

        if (!(obj is LookupKey2 other))
            return false;

        return Matches(this, other.name, other.qualifier);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool Matches(LookupKey2 n, QualifiedName name, NullableText qualifier)
    {
        if ((object)n == null)
            return false;

        if (!n.name.Equals(name))
            return false;

        return n.qualifier.Equals(qualifier);
    }

    public override int GetHashCode()
    {
        var n = this;
        int result = LookupKey2.CombineHash(n.name, n.qualifier);

        return result;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int CombineHash(QualifiedName name, NullableText qualifier)
    {
        var result = HashCodeBuilder.Combine<int, int>(name.GetHashCode(), qualifier.GetHashCode());

        return result;
    }
}
