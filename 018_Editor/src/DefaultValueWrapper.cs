/*
 * Wraps an Angle as a CSS default value, taking default-ness and hashing from the angle and
 * serializing the default form inside rotate(...). Equality holds only against another
 * DefaultValueWrapper whose angle is equal, so any other IDefaultValue or object compares unequal.
 */
using System;

internal struct DefaultValueWrapper : ICssValue, IDefaultValue, IEquatable<IDefaultValue>
{
    private readonly Angle _angle;

    public DefaultValueWrapper(Angle angle)
    {
        _angle = angle;
    }

    public Angle Unwrap()
    {
        return _angle;
    }

    public bool IsDefault
    {
        get
        {
            return _angle.IsDefault;
        }
    }

    public string SerializeDefault()
    {
        return "rotate(" + _angle.SerializeDefault() + ")";
    }

    public bool IsSameAs(DefaultValueWrapper other)
    {
        return _angle.Equals(other._angle);
    }

    public bool Equals(IDefaultValue other)
    {
        if (other == null)
        {
            return false;
        }

        return other is DefaultValueWrapper && IsSameAs((DefaultValueWrapper)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is DefaultValueWrapper && IsSameAs((DefaultValueWrapper)obj);
    }

    /// <summary>
    /// Hashing just the angle keeps equal wrappers at equal hash codes, matching IsSameAs.
    /// </summary>
    public override int GetHashCode()
    {
        return _angle.GetHashCode();
    }
}
