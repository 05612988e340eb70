/*
 * Holds an immutable key of a resource name and a revision number. Two keys are equal when both
 * the name, compared ordinally, and the revision match. Clone makes a new key with the same pair
 * of values. Two hash functions are provided.
 */
using System;

internal sealed class ResourceKey4 : ICopyable2<ResourceKey4>, ICloneable, ICounter4, IEquatable<ResourceKey4>
{
    private readonly string resourceName;

    private readonly int revision;

    public ResourceKey4(string resourceName, int revision)
    {
        this.resourceName = resourceName;
        this.revision = revision;
    }

    internal string GetResourceName()
    {
        return resourceName;
    }

    internal int GetRevision()
    {
        return revision;
    }

    public ResourceKey4 Clone()
    {
        return new ResourceKey4(resourceName, revision);
    }

    object ICloneable.Clone()
    {
        return Clone();
    }

    /// <summary>
    /// This formula differs from GetHashCode, so the two results must not be mixed. String hashes
    /// can differ between processes, so neither value should be stored.
    /// </summary>
    public int ComputeHash()
    {
        return (391 + resourceName.GetHashCode()) * 23 + revision;
    }

    /// <summary>
    /// A null name counts as 0. For a name hash h and revision 3, the result is (h * 397) ^ 3.
    /// </summary>
    public override int GetHashCode()
    {
        return (resourceName?.GetHashCode() ?? 0) * 397 ^ revision;
    }

    public bool Equals(ResourceKey4 other)
    {
        if (other == null)
        {
            return false;
        }
        // ResourceKey4 defines no == operator, so this line tests reference identity as a fast
        // path.
        if (this == other)
        {
            return true;
        }
        if (!string.Equals(resourceName, other.resourceName))
        {
            return false;
        }
        if (revision != other.revision)
        {
            return false;
        }
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // For any object that is not a ResourceKey4, the as cast yields null, and
        // Equals(ResourceKey4) then returns false.
        return Equals(obj as ResourceKey4);
    }
}
