/*
 * Holds a CssValue kind, a set of names and a lock flag. They default to Inherit, an empty set and
 * unlocked. Clone gives a copy with its own name set, so adding or removing names on either copy
 * leaves the other unchanged.
 */
using System;
using System.Collections.Generic;

internal sealed partial class StyleSet : ICopyable2<StyleSet>, ICloneable
{
    private CssValue kind;

    private HashSet<string> names;

    private bool isLocked;

    public StyleSet()
    {
        SetNames(new HashSet<string>());
        SetKind(CssValue.Inherit);
        SetIsLocked(false);
    }

    internal CssValue GetKind()
    {
        return kind;
    }

    internal void SetKind(CssValue value)
    {
        kind = value;
    }

    internal HashSet<string> GetNames()
    {
        return names;
    }

    /// <summary>
    /// Keeps the set that is passed in, not a copy, so the caller and this object share it.
    /// </summary>
    internal void SetNames(HashSet<string> value)
    {
        names = value;
    }

    internal bool GetIsLocked()
    {
        return isLocked;
    }

    internal void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public StyleSet Clone()
    {
        StyleSet copy = new StyleSet();
        copy.SetKind(GetKind());
        copy.SetIsLocked(GetIsLocked());
        // A new HashSet is built from the current names, which separates the copy's set from this
        // one.
        copy.SetNames(new HashSet<string>(GetNames()));
        return copy;
    }

    object ICloneable.Clone()
    {
        return Clone();
    }
}
