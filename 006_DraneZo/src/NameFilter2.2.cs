/*
 * Decides whether a name is allowed from an included set, an excluded set and an allow-all flag.
 * In allow-all mode a name passes unless it is excluded; otherwise only included names pass.
 * Include leaves allow-all mode and takes the name out of the excluded set. Exclude takes the name
 * out of the included set without changing the mode. Turning allow-all on, including through
 * ResetFilter, empties both sets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Decides which names are allowed: either all names except the excluded ones, or only the included ones.
/// </summary>
[ComVisible(true)]
internal sealed class NameFilter2
{
    readonly HashSet<string> included = new HashSet<string>();
    readonly HashSet<string> excluded = new HashSet<string>();
    bool allowAll = true;

    public NameFilter2()
    {
        SetAllowAll(true);
    }

    public bool IsAllowAll()
    {
        return allowAll;
    }

    public void SetAllowAll(bool enabled)
    {
        this.allowAll = enabled;
        if (enabled)
        {
            this.included.Clear();
            this.excluded.Clear();
        }
    }

    /// <summary>
    /// Returns the live set, so changes made through it alter the filter directly.
    /// </summary>
    public ISet<string> GetIncluded()
    {
        return included;
    }

    public ISet<string> GetExcluded()
    {
        return excluded;
    }

    public void Include(string name)
    {
        if (name == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845091961));
        }
        if (name == string.Empty)
        {
            throw new ArgumentException(StringTable5.Lookup(-845091956), StringTable5.Lookup(-845091914));
        }
        this.allowAll = false;
        this.included.Add(name);
        this.excluded.Remove(name);
    }

    public void IncludeRange(IEnumerable<string> names)
    {
        if (names == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845091909));
        }
        // The mode is left even when names is empty. After IncludeRange of an empty list,
        // IsAllowed("a") returns false.
        this.allowAll = false;
        foreach (string name in names)
        {
            Include(name);
        }
    }

    public void Exclude(string name)
    {
        if (name == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845089728));
        }
        if (name == string.Empty)
        {
            throw new ArgumentException(StringTable5.Lookup(-845091956), StringTable5.Lookup(-845089707));
        }
        // In restricted mode, excluding a name matters only because it removes the name from the
        // included set.
        this.excluded.Add(name);
        this.included.Remove(name);
    }

    public void ExcludeRange(IEnumerable<string> names)
    {
        if (names == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845089702));
        }
        foreach (string name in names)
        {
            Exclude(name);
        }
    }

    public void ResetFilter()
    {
        SetAllowAll(true);
    }

    public bool IsAllowed(string name)
    {
        if (name == null) throw new ArgumentNullException(StringTable5.Lookup(-845089681));
        if (this.allowAll)
        {
            // For example, with allowAll true and "b" excluded, IsAllowed("a") is true and
            // IsAllowed("b") is false.
            return !this.excluded.Contains(name);
        }
        return this.included.Contains(name);
    }
}
