/*
 * Pairs an int with a byte flag, but equality, operators, hashing and ToString use only the int.
 * Two keys with the same value and different flags therefore compare equal and share a hash code.
 */
using System;

internal struct PackedKey
{
    private int value;

    /// <summary>
    /// Set only by the constructor and ignored by every comparison.
    /// </summary>
    private readonly byte flag;

    public PackedKey(int a, byte b)
    {
        SetValue(a);
        flag = b;
        return;
    }

    public readonly int GetValue()
    {
        return this.value;
    }

    public void SetValue(int a)
    {
        value = a;
        return;
    }

    public readonly byte GetFlag()
    {
        return this.flag;
    }

    /// <summary>
    /// Any argument that is not a boxed PackedKey, null included, is unequal.
    /// </summary>
    public override bool Equals(Object a)
    {
        if (a is PackedKey)
        {
            PackedKey b = (PackedKey)a;
            
            return IsEqualTo(b);
        }
        return false;
    }

    public bool IsEqualTo(PackedKey a)
    {
        return a.GetValue() == this.GetValue();
    }

    public static bool operator ==(PackedKey a, PackedKey b)
    {
        PackedKey c = b;
        
        return a.IsEqualTo(c);
    }

    public static bool operator !=(PackedKey a, PackedKey b)
    {
        return !(a == b);
    }

    public override int GetHashCode()
    {
        return this.GetValue().GetHashCode();
    }

    public override string ToString()
    {
        return this.GetValue().ToString();
    }
}
