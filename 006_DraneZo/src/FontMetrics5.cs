using System;
using System.Drawing;

/// <summary>
/// Represents Font for drawing purpose.
/// </summary>
internal sealed class FontMetrics5
{
    #region Fields

    private ElementBase5 nativeFont;

    private readonly StyledFont abstractFont;

    private readonly string name;

    private string exactName;

    private readonly float height;

    private readonly FontStyle fontStyle;

    private readonly float ascent;

    private readonly float descent;

    #endregion

    #region Constructors
    /// <summary>
    /// Ascent and descent are read from the measurer once here and cached, so later changes to the
    /// measurer are not reflected in them.
    /// </summary>
    public FontMetrics5(string name, float height, FontStyle fontStyle)
    {
        this.name = name;
        this.height = height;
        this.fontStyle = fontStyle;
        this.abstractFont = GeometryFactory.GetInstance().CreateFont(name, height, fontStyle);
        this.ascent = abstractFont.Ascent();
        this.descent = abstractFont.Descent();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Get style of the font.
    /// </summary>
    /// <returns>Style of the font.</returns>
    public FontStyle GetStyle() { return fontStyle; }

    /// <summary>
    /// Check is the font has a bold style.
    /// </summary>
    /// <returns>Return True if bold, otherwise False.</returns>
    public bool IsBold() { return (fontStyle & FontStyle.Bold) != 0; }

    /// <summary>
    /// Check is the font has an italic style.
    /// </summary>
    /// <returns>Return True if italic, otherwise False.</returns>
    public bool IsItalic() { return (fontStyle & FontStyle.Italic) != 0; }

    /// <summary>
    /// Get name of the font.
    /// </summary>
    /// <returns>Name of the font.</returns>
    public string GetFamilyName() { return name; }

    /// <summary>
    /// Get EM size of the font.
    /// </summary>
    /// <returns>EM size of the font</returns>
    public float GetEmSize() { return height; }

    /// <summary>
    /// Get ascent of the font.
    /// </summary>
    /// <returns>Ascent of the font.</returns>
    public float GetAscent() { return ascent; }

    /// <summary>
    /// Get descent of the font.
    /// </summary>
    /// <returns>Descent of the font.</returns>
    public float GetDescent() { return descent; }

    internal ElementBase5 GetNativeFont()
    {
        if (nativeFont == null)
        {
            // Created on first use and then reused. The height is truncated to an int here, so
            // 10.75 becomes 10.
            nativeFont = CharacterClassifier.CreateStyledFont(name, (int)height, fontStyle);
        }
        return nativeFont;
    }

    internal StyledFont GetMeasurer() { return abstractFont; }

    public string GetNativeName()
    {
        return GetNativeFont().GetTitle();
    }

    public string GetNativeStyle()
    {
        return GetNativeFont().GetDescription();
    }

    /// <summary>
    /// Get size of text string if it used this font.
    /// </summary>
    /// <param name="text">Text string.</param>
    /// <returns>String size.</returns>
    public SizeF MeasureText(string text)
    {
        return abstractFont.MeasureSize(text);
    }

    /// <summary>
    /// Check equality between two FontMetrics5.
    /// </summary>
    public bool KeyEquals(FontMetrics5 other)
    {
        if (ReferenceEquals(null, other))
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // Uses the same three fields that GetHashCode mixes, so equal fonts hash alike; keep both
        // in step. float.Equals treats NaN as equal to NaN.
        if (!other.height.Equals(height))
            return false;
        // String equality here is ordinal and case-sensitive.
        if (other.name != name)
            return false;
        if (other.fontStyle != fontStyle)
            return false;
        return true;
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact type check matches every FontMetrics5, because the class is sealed.
        if (obj.GetType() != typeof (FontMetrics5))
            return false;
        return KeyEquals((FontMetrics5) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    public override int GetHashCode()
    {
        // Overflow from the multiplications wraps instead of throwing. A null name contributes 0.
        unchecked
        {
            int result = height.GetHashCode();
            result = (result*397) ^ (name != null ? name.GetHashCode() : 0);
            result = (result*397) ^ fontStyle.GetHashCode();
            return result;
        }
    }
    #endregion
}
