/*
 * Value key made of an owner set, a name, a URI and a kind, all fixed by the constructor through
 * private setters. Equality compares owners with Matches, names and URIs by value and kinds
 * directly, and GetHashCode mixes the same four parts.
 */
using System;

internal sealed class ResourceKey2 : IEquatable<ResourceKey2>
{
    private NamedSet owner;

    private string name;

    private Uri uri;

    private UriKind2 kind;

    public ResourceKey2(NamedSet language, string component, Uri uri, UriKind2 kind)
    {
        SetOwner(language);
        SetName(component);
        SetUri(uri);
        SetKind(kind);
    }

    internal NamedSet GetOwner()
    {
        return owner;
    }

    private void SetOwner(NamedSet value)
    {
        owner = value;
    }

    internal string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    internal Uri GetUri()
    {
        return uri;
    }

    private void SetUri(Uri value)
    {
        uri = value;
    }

    internal UriKind2 GetKind()
    {
        return kind;
    }

    private void SetKind(UriKind2 value)
    {
        kind = value;
    }

    public bool Equals(ResourceKey2 other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // The owner must be non-null here and in GetHashCode. Name and URI may be null, and two
        // nulls count as equal.
        if (GetOwner().Matches(other.GetOwner()) && GetName() == other.GetName() && object.Equals(GetUri(), other.GetUri()))
            return GetKind() == other.GetKind();
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((ResourceKey2)obj);
    }

    public override int GetHashCode()
    {
        // The parts are folded together by multiplying by 397 and xoring. For hash lookups to
        // work, owners that Matches treats as equal must also return equal hash codes.
        return ((GetOwner().GetHashCode() * 397 ^ (GetName() != null ? GetName().GetHashCode() : 0)) * 397 ^ ((GetUri() != null) ? GetUri().GetHashCode() : 0)) * 397 ^ (int)GetKind();
    }
}
