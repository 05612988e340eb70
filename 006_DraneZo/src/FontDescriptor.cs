/*
 * Holds a font's name, style and size and builds a FontSpec from them. The setters change only the
 * stored fields, while the getters read the built FontSpec, so changes show up only after
 * CreateNativeFont runs again. The copy constructor takes its values through the other
 * descriptor's getters, that is, from its FontSpec.
 */
using System.Drawing;

internal sealed class FontDescriptor
{
    private FontSpec nativeFont;
    private string fontName;
    private float fontSize;
    private FontStyle fontStyle;

    public FontDescriptor(string name, FontStyle style, float size)
    {
        fontName = name;
        fontStyle = style;
        fontSize = size;
        CreateNativeFont();
    }

    public FontDescriptor(FontDescriptor other)
    {
        ValidationHelpers.ThrowIfNull(other, StringDecoder2.DecodeString(1579503875));
        fontName = other.GetFontName();
        fontStyle = other.GetFontStyle();
        fontSize = other.GetFontSize();
        CreateNativeFont();
    }

    public FontSpec GetNativeFont()
    {
        return nativeFont;
    }

    public string GetFontName()
    {
        return nativeFont.GetName();
    }

    public void SetFontName(string name)
    {
        fontName = name;
    }

    public float GetFontSize()
    {
        return nativeFont.GetSize();
    }

    public void SetFontSize(float size)
    {
        fontSize = size;
    }

    public FontStyle GetFontStyle()
    {
        return nativeFont.GetStyle();
    }

    public void SetFontStyle(FontStyle style)
    {
        fontStyle = style;
    }

    public void CreateNativeFont()
    {
        // Replaces any previous FontSpec with one built from the current fields.
        nativeFont = new FontSpec(fontName, fontSize, fontStyle);
    }
}
