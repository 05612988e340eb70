/*
 * Identifies a resource by its source's category, a scope and a set of flags, with value equality
 * and hashing over those three so keys can be compared or used in hashed collections.
 */
using System;

internal sealed class ResourceKey : IEquatable<ResourceKey>
{
    /// <summary>
    /// Bit flags: each Is method tests one bit by masking, so several can be set at once.
    /// </summary>
    [Flags]
    private enum ObjectFlags
    {
        Pinned = 1,
        Expandable = 2,
        Hidden = 4,
        Deleted = 8,
        Readonly = 0x10
    }

    private readonly RuleBinding source;

    private readonly ScopeRef scope;

    private readonly ObjectFlags flags;

    internal ResourceKey(RuleBinding source, ScopeRef scope)
    {
        this.source = source;
        this.scope = scope;
    }

    internal ValueKind3 GetKind()
    {
        return source.GetCategory();
    }

    internal bool IsPinned()
    {
        return (flags & ObjectFlags.Pinned) == ObjectFlags.Pinned;
    }

    internal bool IsHidden()
    {
        return (flags & ObjectFlags.Hidden) == ObjectFlags.Hidden;
    }

    internal bool IsExpandable()
    {
        return (flags & ObjectFlags.Expandable) == ObjectFlags.Expandable;
    }

    internal bool IsDeleted()
    {
        return (flags & ObjectFlags.Deleted) == ObjectFlags.Deleted;
    }

    internal bool IsReadonly()
    {
        return (flags & ObjectFlags.Readonly) == ObjectFlags.Readonly;
    }

    public ScopeRef GetScope()
    {
        return scope;
    }

    internal RuleBinding GetSource()
    {
        return source;
    }

    private string Describe()
    {
        return source.GetName() + "/" + scope;
    }

    public bool Equals(ResourceKey other)
    {
        if ((object)other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Sources are compared by category only, so keys built from different sources of the same
        // category, with equal scopes and flags, are equal.
        if (source.GetCategory().Equals(other.source.GetCategory()) && scope.Equals(other.scope))
        {
            return flags == other.flags;
        }
        return false;
    }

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
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((ResourceKey)obj);
    }

    public override int GetHashCode()
    {
        // Mixes the same three parts that Equals compares, multiplying by 397 between steps, so
        // equal keys hash alike as long as the scope's ComputeHash agrees with its Equals.
        return ((source.GetCategory().GetHashCode() * 397) ^ scope.ComputeHash()) * 397 ^ (int)flags;
    }

    public static bool operator ==(ResourceKey left, ResourceKey right)
    {
        // object.Equals handles null on either side before calling the overridden Equals.
        return object.Equals(left, right);
    }

    public static bool operator !=(ResourceKey left, ResourceKey right)
    {
        return !object.Equals(left, right);
    }
}
