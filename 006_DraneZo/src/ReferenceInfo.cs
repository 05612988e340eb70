using System;

/// <summary>
/// Subclasses define value equality; the object overload requires the exact same runtime type, not
/// just a shared base.
/// </summary>
internal abstract class ReferenceInfo : IEquatable<ReferenceInfo>
{
    public abstract bool Equals(ReferenceInfo other);

    public override bool Equals(object obj)
    {
        object candidate = obj;
        if (candidate == null)
        {
            return false;
        }
        ReferenceInfo self = this;
        if ((object)self == candidate)
        {
            return true;
        }
        if (obj.GetType() != base.GetType())
        {
            return false;
        }
        return this.Equals((ReferenceInfo)obj);
    }

    /// <summary>
    /// Goes through object.Equals, so null on either side is handled without calling a member.
    /// </summary>
    public static bool operator ==(ReferenceInfo left, ReferenceInfo right)
    {
        return object.Equals(left, right);
    }

    public static bool operator !=(ReferenceInfo left, ReferenceInfo right)
    {
        return !object.Equals(left, right);
    }

    public abstract int ComputeHash();
}
