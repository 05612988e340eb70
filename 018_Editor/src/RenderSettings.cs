/*
 * Rendering settings with defaults of opacity 255, font size 12, 96 dpi, margin 10 and tab size 4.
 * ResourceRegistry uses them as dictionary keys, so Equals and GetHashCode must agree.
 */
using System;

internal sealed partial class RenderSettings : IEquatable<RenderSettings>
{
    int opacity = 255;

    int fontSize = 12;

    int dpi = 96;

    int margin = 10;

    int tabSize = 4;

    private static readonly RenderSettings defaultSettings = new RenderSettings();
    public RenderSettings() { }

    public override bool Equals(object obj)
    {
        return AreEqual(this, obj as RenderSettings);
    }

    public bool Equals(RenderSettings other)
    {
        return AreEqual(this, other);
    }

    public override int GetHashCode()
    {
        // Each field is folded in by multiplying the running value by -1521134295 before adding
        // the field's hash, so swapping two field values changes the result.
        return ((((-8832819 + this.GetOpacity().GetHashCode()) * -1521134295 + GetFontSize().GetHashCode()) * -1521134295 + GetDpi().GetHashCode()) * -1521134295 + GetMargin().GetHashCode()) * -1521134295 + GetTabSize().GetHashCode();
    }
}
