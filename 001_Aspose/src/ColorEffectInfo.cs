/*
 * Holds a label, several numeric settings and a list of entries, with constructor defaults that
 * HasCustomSettings treats as unchanged.
 */
using System.Collections.Generic;

sealed class ColorEffectInfo
{
    internal string Label;
    internal int Priority;
    internal int Threshold;
    internal int Offset;
    internal int Adjustment;
    internal int Resolution;
    internal List<string> Entries;

    internal ColorEffectInfo()
    {
        this.Priority = -1;
        this.Threshold = 100000;
        this.Resolution = 6500;
    }

    /// <summary>
    /// Returns true when Entries is non-empty or when Threshold, Offset, Adjustment or Resolution
    /// differs from its default; Label and Priority are ignored.
    /// </summary>
    internal bool HasCustomSettings()
    {
        if (this.Entries != null && this.Entries.Count > 0)
        {
            return true;
        }
        return this.Threshold != 100000 || this.Offset != 0 || this.Adjustment != 0 || !(this.Resolution == 6500);
    }
}
