/*
 * Enabled and locked flags, a host-scoped flag setter, a reset, and glyph trackers keyed by int.
 */
using System.Collections.Generic;

internal interface IToggleable
{
    bool IsEnabled();

    void SetFlag(IFontHost host, bool value);

    void Reset();

    System.Collections.Generic.Dictionary<int, GlyphUsageTracker> GetEntries();

    bool IsLocked();

    void SetLocked(bool locked);
}
