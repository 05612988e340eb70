/*
 * A pair of two strings that is fixed after construction and compares by value. Two instances are
 * equal when both strings are equal. The hash combines both strings so that it stays consistent
 * with Equals.
 */
using System;

internal sealed class NamePair2 : System.IEquatable<NamePair2>
{
    private string _language;

    private string _country;

    public NamePair2(string language, string country)
    {
        SetLanguage(language);
        SetCountry(country);
    }

    internal string GetFirst()
    {
        return _language;
    }

    private void SetLanguage(string value)
    {
        _language = value;
    }

    internal string GetSecond()
    {
        return _country;
    }

    private void SetCountry(string value)
    {
        _country = value;
    }

    public bool Equals(NamePair2 other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == other)
        {
            return true;
        }
        // String == compares contents; a null field matches only another null.
        return GetFirst() == other.GetFirst() && GetSecond() == other.GetSecond();
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object value)
    {
        NamePair2 temp = value as NamePair2;
        if ((object)this == value)
        {
            return true;
        }
        if (temp != null)
        {
            return Equals(temp);
        }
        return false;
    }

    public override int GetHashCode()
    {
        // A null string hashes as 0, and multiplying the first hash by 397 before the XOR makes
        // (a,b) and (b,a) usually hash differently.
        return (GetFirst() != null ? GetFirst().GetHashCode() : 0) * 397 ^ (GetSecond() != null ? GetSecond().GetHashCode() : 0);
    }
}
