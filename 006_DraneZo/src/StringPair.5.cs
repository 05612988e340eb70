/*
 * Immutable pair of strings with value equality, where either part may be null.
 */
using System;

internal sealed class StringPair
{
    private readonly string first;

    private readonly string second;

    public StringPair(string firstValue, string secondValue)
    {
        first = firstValue;
        second = secondValue;
    }

    public string GetFirst()
    {
        return first;
    }

    public string GetSecond()
    {
        return second;
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }

        if (!(obj is StringPair other))
        {
            return false;
        }

        // The static string.Equals treats two nulls as equal and a null against a non-null as
        // different.
        return string.Equals(first, other.first) && string.Equals(second, other.second);
    }

    public override int GetHashCode()
    {
        int seed = 391;
        int firstHash;
        if (first != null)
        {
            firstHash = first.GetHashCode();
        }
        else
        {
            firstHash = 0;
        }

        // A null part hashes as 0, and the multiply makes the order of the parts matter; two nulls
        // give (391 ^ 0) * 23 ^ 0 = 8993.
        int combined = (seed ^ firstHash) * 23;
        int secondHash;
        if (second != null)
        {
            secondHash = second.GetHashCode();
        }
        else
        {
            secondHash = 0;
        }

        return combined ^ secondHash;
    }
}
