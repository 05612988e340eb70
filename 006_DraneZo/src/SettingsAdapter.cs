/// <summary>
/// Exposes fields of a wrapped GlyphInfo2 under other names; every getter and setter reads or
/// writes the glyph directly, so changes are shared with any other holder of that glyph. The three
/// public flags start as enabled, not dirty and not custom.
/// </summary>
internal sealed class SettingsAdapter
{
    public bool isEnabled;
    public bool isDirty;
    public bool isCustom;
    private readonly GlyphInfo2 glyph;

    public SettingsAdapter(GlyphInfo2 aObject)
    {
        glyph = aObject;
        isCustom = false;
        isEnabled = true;
        isDirty = false;
    }

    internal int GetLevel()
    {
        return glyph.djie;
    }

    internal void SetLevel(int value)
    {
        glyph.djie = value;
    }

    internal float GetOpacity()
    {
        return glyph.OffsetX;
    }

    internal void SetOpacity(float value)
    {
        glyph.OffsetX = value;
    }

    internal float GetSharpness()
    {
        return glyph.djig;
    }

    internal void SetSharpness(float value)
    {
        glyph.djig = value;
    }

    internal float GetRadius()
    {
        return glyph.Advance;
    }

    internal void SetRadius(float value)
    {
        glyph.Advance = value;
    }

    internal float GetScale()
    {
        return glyph.GetWidth();
    }

    internal GlyphInfo2 GetSettings()
    {
        return glyph;
    }

    internal bool IsHidden()
    {
        // Hidden is the inverse of the glyph's IsVisible, so SetHidden(true) sets IsVisible to
        // false.
        return !glyph.IsVisible;
    }

    internal void SetHidden(bool value)
    {
        glyph.IsVisible = !value;
    }

    public override string ToString()
    {
        return glyph.ToString();
    }
}
