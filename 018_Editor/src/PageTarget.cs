/*
 * Key wrapping a CSS color together with whether that color is set, taken from IsSet at
 * construction. Equality requires both fields to match, the hash XORs their hashes, and Default
 * wraps the transparent color.
 */
using System;

internal partial struct PageTarget : IKey, IEquatable<PageTarget>
{
    private readonly bool isSet;
    private readonly CssColor color;

    public PageTarget(CssColor color)
    {
        isSet = color.IsSet();
        this.color = color;
    }

    public static readonly PageTarget Default = new PageTarget(CssColor.TransparentInstance);

    public override string ToString()
    {
        return GetText();
    }

    public bool Equals(PageTarget other)
    {
        return isSet == other.isSet && color == other.color;
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }
        return obj is PageTarget && Equals((PageTarget)obj);
    }

    public override int GetHashCode()
    {
        return isSet.GetHashCode() ^ color.GetHashCode();
    }

    public static bool operator ==(PageTarget a, PageTarget b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(PageTarget a, PageTarget b)
    {
        return !a.Equals(b);
    }
}
