/// <summary>
/// Holds a set of character flags, a spacing value and a revision counter, read through internal
/// getters. State is fixed at construction except for Disable. The ascent, descent, line-gap and
/// glyph-info getters return the counter's major, minor, patch and version, not stored metrics.
/// </summary>
internal sealed class CharacterSettings
{
    /// <summary>
    /// Leaves enabled and hasShadow false and spacing zero; only the counter is created.
    /// </summary>
    public CharacterSettings() { revision = new RevisionCounter(); }
    public CharacterSettings(bool a, int b, RevisionCounter c)
    {
        SetEnabled(true);
        SetHasShadow(a);
        SetSpacing(b);
        revision = new RevisionCounter(c);
    }
    internal bool GetEnabled()
    {
        return enabled;
    }
    private void SetEnabled(bool a) { enabled = a; }
    public void Disable() { SetEnabled(false); }
    internal bool GetHasShadow()
    {
        return hasShadow;
    }
    private void SetHasShadow(bool a) { hasShadow = a; }
    internal int GetSpacing()
    {
        return spacing;
    }
    private void SetSpacing(int a) { spacing = a; }
    internal int GetAscent()
    {
        return revision.GetMajor();
    }
    internal int GetDescent()
    {
        return revision.GetMinor();
    }
    internal int GetLineGap()
    {
        return revision.GetPatch();
    }
    internal LayerGrid GetGlyphInfo()
    {
        return revision.ToVersion();
    }
    private readonly RevisionCounter revision;
    private bool enabled;
    private bool hasShadow;
    private int spacing;
}
