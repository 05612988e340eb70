using System;

/// <summary>
/// Describes a pair of tokens used as a key.
/// </summary>
internal struct ValuePair : IKey, IEquatable<ValuePair>
{
    /// <summary>
    /// The pair is ordered: first is compared with first and second with second, so swapping the
    /// tokens gives a different key.
    /// </summary>
    readonly EntityToken firstProperty;
    readonly EntityToken secondProperty;

    /// <summary>
    /// Creates a new pair.
    /// </summary>
    /// <param name="first">The first token.</param>
    /// <param name="second">The second token.</param>
    private ValuePair(EntityToken first, EntityToken second)
    {
        firstProperty = first;
        secondProperty = second;
    }

    /// <summary>
    /// Determines whether the specified pair is equal to the current pair.
    /// </summary>
    /// <param name="other">The pair to compare with the current pair.</param>
    /// <returns><c>true</c> if <paramref name="other"/> is equal to the current pair; otherwise, <c>false</c>.</returns>
    public bool Equals(ValuePair other)
    {
        // Token equality here uses the == operator of EntityToken.
        return firstProperty == other.firstProperty && secondProperty == other.secondProperty;
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current pair.
    /// </summary>
    /// <param name="obj">The object to compare with the current pair.</param>
    /// <returns><c>true</c> if <paramref name="obj"/> is equal to the current pair; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // A null object returns false before the type test.
        if (Guard.IsNull(obj))
        {
            return false;
        }

        return obj is ValuePair && Equals((ValuePair)obj);
    }

    /// <summary>
    /// Performs an equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first pair.</param>
    /// <param name="b">The second pair.</param>
    /// <returns><c>true</c> if both instances are the same; otherwise, <c>false</c>.</returns>
    public static bool operator ==(ValuePair a, ValuePair b)
    {
        return a.Equals(b);
    }

    /// <summary>
    /// Performs a non-equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first pair.</param>
    /// <param name="b">The second pair.</param>
    /// <returns><c>true</c> if both instances are different; otherwise, <c>false</c>.</returns>
    public static bool operator !=(ValuePair a, ValuePair b)
    {
        return !a.Equals(b);
    }

    /// <summary>
    /// Calculates a hash code for the current pair.
    /// </summary>
    /// <returns>A hash code calculated for the current pair.</returns>
    public override int GetHashCode()
    {
        // Plain xor is symmetric, so swapped pairs hash alike, and two tokens with the same hash
        // give 0. This stays consistent with Equals because equal pairs always hash equally.
        return firstProperty.GetHashCode() ^ secondProperty.GetHashCode();
    }
}
