/*
 * Models a visibility keyword value as a struct backed by a byte, with six predefined members that
 * are compared by that byte alone. TryFromKeyword turns keyword text into one of these members.
 */
using System;

internal struct Visibility : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<Visibility>
{
    public const string Name = "visibility";

    private readonly byte value;
    private Visibility(byte value)
    {
        this.value = value;
    }

    public static readonly Visibility Public = new Visibility(0);
    public static readonly Visibility Private = new Visibility(1);
    public static readonly Visibility Protected = new Visibility(2);
    public static readonly Visibility Internal = new Visibility(3);
    public static readonly Visibility ProtectedInternal = new Visibility(4);
    public static readonly Visibility PrivateProtected = new Visibility(5);

    public bool Equals(Visibility other)
    {
        return value == other.value;
    }

    public override bool Equals(object other)
    {
        if (other == null) return false;
        // Only a boxed Visibility can match here; a value of any other type, including another
        // IKeywordValue2, gives false.
        return other is Visibility && Equals((Visibility)other);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public static bool operator ==(Visibility a, Visibility b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(Visibility a, Visibility b)
    {
        return !a.Equals(b);
    }

    public static Visibility? TryFromKeyword(string keyword)
    {
        // Matching is ordinal and ignores case, so any casing of the three looked-up strings is
        // accepted. Only Public, Private and Protected can come out of this method, and any other
        // text yields null rather than an exception.
        if (string.Equals(StringTable.Lookup(2080307646), keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Visibility.Public;
        }
        else if (string.Equals(StringTable.Lookup(2080307656), keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Visibility.Private;
        }
        else if (string.Equals(StringTable.Lookup(2080280426), keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Visibility.Protected;
        }
        return null;
    }
}
