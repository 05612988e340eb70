/*
 * Wraps a string with a hash computed once at creation, so equality can reject most unequal pairs
 * by comparing integers before comparing characters. Strings convert to and from it implicitly,
 * and GetHashCode returns the stored hash, which makes it usable as a dictionary key.
 */
using System;
using System.Runtime.CompilerServices;

internal readonly struct CachedString : IEquatable<CachedString>
{
    internal readonly string Value;
    internal readonly int hash;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private CachedString(string value)
    {
        this.Value = value;
        // The hash is computed only here; default(CachedString) skips this constructor and has a
        // null Value and a hash of 0.
        this.hash = Fnv1aHash2.ComputeHash(value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static implicit operator CachedString(string value)
    {
        return new CachedString(value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static implicit operator string(CachedString value)
    {
        return value.Value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator ==(CachedString left, CachedString right)
    {
        // Different hashes prove the strings differ. Equal hashes still need the ordinal compare,
        // because two distinct strings can share a hash.
        if (left.hash == right.hash)
        {
            return string.Equals(left.Value, right.Value, StringComparison.Ordinal);
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator !=(CachedString left, CachedString right)
    {
        if (left.hash == right.hash)
        {
            return !string.Equals(left.Value, right.Value, StringComparison.Ordinal);
        }

        return true;
    }

    public bool Equals(CachedString other)
    {
        if (this.hash == other.hash)
            return string.Equals(this.Value, other.Value, StringComparison.Ordinal);

        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is CachedString other)
        {
            return this.Equals(other);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return this.hash;
    }

    public override string ToString()
    {
        return this.Value;
    }
}
