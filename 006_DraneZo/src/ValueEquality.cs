/*
 * Base for types compared by value. Subclasses supply Equals(ValueEquality) and ComputeHash, and
 * the object overrides and both operators route to them.
 */
using System;

internal abstract class ValueEquality : IEquatable<ValueEquality>
{
    public abstract bool Equals(ValueEquality other);

    public abstract int ComputeHash();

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

        // The exact runtime types must match, so a subclass instance never equals a base or
        // sibling instance, even when their values match.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((ValueEquality)obj);
    }

    public override int GetHashCode()
    {
        return ComputeHash();
    }

    public static bool operator ==(ValueEquality left, ValueEquality right)
    {
        return object.Equals(left, right);
    }

    public static bool operator !=(ValueEquality left, ValueEquality right)
    {
        return !object.Equals(left, right);
    }
}
