/*
 * A field-less value type in which every instance equals every other: Equals(Token5) returns true,
 * all hashes are 0, and both operators defer to Equals, while the object overload matches only
 * non-null boxed Token5 values.
 */
#pragma warning disable 1591

using System;

internal struct Token5 : IEquatable<Token5>
{
    public static readonly Token5 Default;
    static Token5()
    {
    }
    public bool Equals(Token5 other)
    {
        return true;
    }

    public override bool Equals(object obj)
    {
        if (((object)obj) == null)
            return false;
        if (obj is Token5)
            return this.Equals((Token5)obj);
        return false;
    }

    public override int GetHashCode()
    {
        return 0;
    }

    public static bool operator ==(Token5 v1, Token5 v2)
    {
        return v1.Equals(v2);
    }

    public static bool operator !=(Token5 v1, Token5 v2)
    {
        return !v1.Equals(v2);
    }
}
