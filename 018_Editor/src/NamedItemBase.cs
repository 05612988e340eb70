/*
 * Abstract named item with a value. Items are ordered by ordinal comparison of their values, and
 * one equals another only if it has the exact same runtime type and EqualsCore agrees.
 */
using System;

internal abstract partial class NamedItemBase : IFourStateValue, IEquatable<IFourStateValue>, IComparable
{
    private string value;
    private readonly string prefixedName;

    protected NamedItemBase(string name, string value)
    {
        this.value = value;
        // The prefixed name is a looked-up string placed in front of name.
        prefixedName = StringTable.Lookup(2080298332) + name;
    }

    protected NamedItemBase()
    {
    }

    public int CompareTo(object obj)
    {
        // Casts obj directly, so an argument that is not a NamedItemBase throws
        // InvalidCastException.
        return string.Compare(GetValue(), ((NamedItemBase)obj).GetValue(), StringComparison.Ordinal);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Because of the exact type check, a subclass instance never equals an instance of a
        // different type, even within the hierarchy.
        return obj.GetType() == GetType() && EqualsCore((NamedItemBase)obj);
    }

    public bool Equals(IFourStateValue other)
    {
        return Equals((object)other);
    }

    public override int GetHashCode()
    {
        // Folds the prefixed name, GetName and GetValue hashes together with 397 multipliers,
        // counting any null part as 0.
        return (((prefixedName != null ? prefixedName.GetHashCode() : 0) * 397
            ^ (prefixedName != null ? prefixedName.GetHashCode() : 0)) * 397
            ^ (GetName() != null ? GetName().GetHashCode() : 0)) * 397
            ^ (GetValue() != null ? GetValue().GetHashCode() : 0);
    }

    public override string ToString()
    {
        return string.Format(StringTable.Lookup(2080298344), GetName(), (char)QuoteKind.DoubleQuote, GetValue());
    }
}
