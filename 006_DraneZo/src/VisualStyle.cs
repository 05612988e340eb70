/*
 * Holds three flags that only the constructor sets, with value equality over all three. The text
 * form is chosen by priority: enabled first, then locked, and the visible flag never affects it.
 */
using System;

internal partial struct VisualStyle : IEquatable<VisualStyle>
{
    private bool enabled;

    private bool visible;

    private bool locked;

    public static readonly VisualStyle EnabledOnly = new VisualStyle(true, false);

    public static readonly VisualStyle Disabled = new VisualStyle(false, false);

    public static readonly VisualStyle LockedOnly = new VisualStyle(false, true);

    /// <summary>
    /// Arguments map as enableEdges to enabled, enableVertices to locked and enableCenter to
    /// visible. The : this() call zeroes every field first, which lets the struct constructor call
    /// the setter methods.
    /// </summary>
    public VisualStyle(bool enableEdges, bool enableVertices, bool enableCenter)
        : this()
    {
        SetEnabled(enableEdges);
        SetLocked(enableVertices);
        SetVisible(enableCenter);
    }

    internal bool GetEnabled() { return enabled; }

    private void SetEnabled(bool value) { enabled = value; }

    internal bool GetVisible() { return visible; }

    private void SetVisible(bool value) { visible = value; }

    internal bool GetLocked() { return locked; }

    private void SetLocked(bool value) { locked = value; }

    public bool Equals(VisualStyle other) { return GetEnabled() == other.GetEnabled() && GetVisible() == other.GetVisible() && GetLocked() == other.GetLocked(); }

    public override bool Equals(object obj) { return obj is VisualStyle && Equals((VisualStyle)obj); }

    /// <summary>
    /// Combines the three flag hashes with multiplier 397, over the same fields Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        var num = GetEnabled().GetHashCode();
        num = (num * 397) ^ GetVisible().GetHashCode();
        return (num * 397) ^ GetLocked().GetHashCode();
    }

    public override string ToString()
    {
        if (GetEnabled()) return StringTable5.Lookup(-844998422);
        if (GetLocked()) return StringTable5.Lookup(-844998406);
        return StringTable5.Lookup(-844998518);
    }
}
