/*
 * Holds a validated name and kind pair that behaves as a value. Both strings are checked once in
 * the constructor and never change afterwards, because the setters are private and only the
 * constructor calls them. Equality, hashing and the text form all derive from the two strings. Two
 * pairs are equal only when both name and kind match under ordinal, case-sensitive string
 * comparison.
 */
using System;
using System.Text.RegularExpressions;

sealed class LookupPair : ProviderBase4
{
    private string resourceName;
    private string resourceKind;

    public LookupPair(string name, string kind, Triplet first, Triplet second)
        : base(first, second)
    {
        // An empty name raises ArgumentNullException just as null does. The name must also match
        // groupPattern, which is compiled once and shared by all instances.
        if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException(StringTable5.Lookup(-843748164), StringTable5.Lookup(-843748031)); }
        if (!groupPattern.IsMatch(name)) { throw new ArgumentException(StringTable5.Lookup(-843747987), StringTable5.Lookup(-843747900)); }
        SetResourceName(name);
        if (string.IsNullOrEmpty(kind)) { throw new ArgumentNullException(StringTable5.Lookup(-843747895), StringTable5.Lookup(-843747874)); }
        SetResourceKind(kind);
    }

    static readonly Regex groupPattern = new Regex(StringTable5.Lookup(-843747846), RegexOptions.Compiled);

    internal string GetResourceName()
    {
        return resourceName;
    }

    void SetResourceName(string value)
    {
        resourceName = value;
    }

    internal string GetResourceKind()
    {
        return resourceKind;
    }

    void SetResourceKind(string value)
    {
        resourceKind = value;
    }

    public override bool Equals(object obj)
    {
        LookupPair other = obj as LookupPair;
        if (other == null)
            return false;
        if (GetResourceName().Equals(other.GetResourceName()))
            return GetResourceKind().Equals(other.GetResourceKind());
        return false;
    }

    public override int GetHashCode()
    {
        int nameHash = GetResourceName().GetHashCode();
        // XOR of the two hashes keeps equal pairs on equal hashes, and swapping name and kind
        // gives the same hash.
        return nameHash ^ GetResourceKind().GetHashCode();
    }

    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-843747939), GetResourceName(), GetResourceKind());
    }
}
