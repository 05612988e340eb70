/*
 * Immutable key of a name, a version and a revision with value equality. The typed Equals, both
 * operators and the object override all reach the same three-field comparison, and GetHashCode
 * mixes the same fields, so keys that compare equal also hash equally.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CacheKey2 : IEquatable<CacheKey2>
{
    private readonly string keyName;

    private readonly int version;

    private readonly int revision;

    public CacheKey2(string keyName, int version, int revision)
    {
        this.keyName = keyName;
        this.version = version;
        this.revision = revision;
    }

    public string GetKeyName()
    {
        return this.keyName;
    }

    public int GetVersion()
    {
        return this.version;
    }

    public int GetRevision()
    {
        return this.revision;
    }

    /// <summary>
    /// When this key's name is null, the other key's name must also be null, and version and
    /// revision are compared.
    /// </summary>
    public bool Equals(CacheKey2 other)
    {
        if ((object)other == null)
            return false;
        if ((object)this == (object)other)
            return true;
        // String == compares contents ordinally, so two separate "a" keys with version 1 are equal
        // only when their revisions also match; a null name never equals a non-null one.
        if (this.GetKeyName() != null)
            return this.GetKeyName() == other.GetKeyName() && this.GetVersion() == other.GetVersion() && this.GetRevision() == other.GetRevision();
        return other.GetKeyName() == null && this.GetVersion() == other.GetVersion() && this.GetRevision() == other.GetRevision();
    }

    public static bool operator ==(CacheKey2 left, CacheKey2 right)
    {
        // The reference check makes two null operands equal; after it, one null side is unequal,
        // and only two non-null keys reach Equals.
        if ((object)left == (object)right)
            return true;
        if ((object)left == null)
            return false;
        return (object)right != null && left.Equals(right);
    }

    public static bool operator !=(CacheKey2 left, CacheKey2 right)
    {
        return !(left == right);
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj)
            return true;
        CacheKey2 other = obj as CacheKey2;
        if ((object)other != null)
            return this.Equals(other);
        return false;
    }

    public override int GetHashCode()
    {
        // Example: a null name with version 1 and revision 2 gives num 0, then (0 ^ 1) * 397 =
        // 397, and 397 ^ 2 = 399.
        int num = ((this.GetKeyName() != null) ? (this.GetKeyName().GetHashCode() * 397) : 0);
        return (num ^ this.GetVersion()) * 397 ^ this.GetRevision();
    }
}
