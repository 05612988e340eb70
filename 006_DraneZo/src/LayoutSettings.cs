using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Layout measurements live in a string-keyed float table filled by InitializeValues, and fonts and
/// page color live in the wrapped FontDescriptor3. Every accessor assumes that document is
/// non-null.
/// </summary>
internal class LayoutSettings
{
    public static readonly int DefaultFontSize;
    private Dictionary<string, float> values = new Dictionary<string, float>();
    public float LineHeight;
    private float topOffset;
    private readonly IDictionary<string, RgbaColor> colors = new Dictionary<string, RgbaColor>();
    public static readonly FontStyle TitleStyle;
    public static readonly FontStyle FootnoteStyle;
    public static readonly FontStyle HeadingStyle;
    private FontDescriptor3 document;
    private string titleText = "2.25in";
    private string headingText = "Times New Roman";
    private string footnoteText = "OpenSans";
    private float scaleFactor;
    private Tier fitMode;
    #region Constructors and Initializers
    static LayoutSettings()
    {
        DefaultFontSize = SizeTier.Low.GetSize();
    }

    /// <summary>
    /// Order matters: InitializeValues runs before anything can read a measurement, and the null
    /// check on sheet comes before document is first used.
    /// </summary>
    internal LayoutSettings(FontDescriptor3 sheet)
    {
        InitializeValues();
        ValidationHelpers.ThrowIfNull(sheet, "sheet");

        document = sheet;
        // The page color is set to black before any named colors exist, so it does not come from
        // the color table.
        ApplyPageColor(RgbaColor.Black);

        RegisterDefaultColors();
        // The fallback, regular and bold faces all start at DefaultFontSize, each with its own
        // text field and style.
        document.SetFallbackFont(new FontDescriptor(headingText, HeadingStyle, DefaultFontSize));
        document.SetRegularFace(new FontSpec(titleText, DefaultFontSize, TitleStyle));
        document.SetBoldFace(new FontSpec(footnoteText, DefaultFontSize, FootnoteStyle));
    }
    #endregion
    #region Public API
    internal float GetPageWidth()
    {
        return GetValue("Kod");
    }

    internal void SetPageWidth(float value)
    {
        SetValue("Kod", value);
    }

    internal float GetPageHeight()
    {
        return GetValue("JHaz");
    }

    internal void SetPageHeight(float value)
    {
        SetValue("JHaz", value);
    }

    internal float GetColumnWidth()
    {
        return GetValue("OfBackAddNo");
    }

    internal void SetColumnWidth(float value)
    {
        SetValue("OfBackAddNo", value);
    }

    internal float GetColumnHeight()
    {
        return GetValue("Kn");
    }

    internal void SetColumnHeight(float value)
    {
        SetValue("Kn", value);
    }

    internal float GetHeaderHeight()
    {
        return GetValue("AcJe");
    }

    internal void SetHeaderHeight(float value)
    {
        SetValue("AcJe", value);
    }

    internal float GetFooterHeight()
    {
        return GetValue("BGc");
    }

    internal void SetFooterHeight(float value)
    {
        SetValue("BGc", value);
    }

    internal float GetLeftMargin()
    {
        return GetValue("Gk");
    }

    internal void SetLeftMargin(float value)
    {
        SetValue("Gk", value);
    }

    internal float GetRightMargin()
    {
        return GetValue("CZZp");
    }

    internal void SetRightMargin(float value)
    {
        SetValue("CZZp", value);
    }

    internal float GetGutterWidth()
    {
        return GetValue("AeZzr");
    }

    internal void SetGutterWidth(float value)
    {
        SetValue("AeZzr", value);
    }

    internal float GetIndentWidth()
    {
        return GetValue("LmDP");
    }

    internal void SetIndentWidth(float value)
    {
        SetValue("LmDP", value);
    }

    internal float GetParagraphSpacing()
    {
        return GetValue("HwKuo");
    }

    internal void SetParagraphSpacing(float value)
    {
        SetValue("HwKuo", value);
    }

    /// <summary>
    /// Worked example with the defaults: 72.27 + 0 header + 62 left margin = 134.27.
    /// </summary>
    internal float ComputeTopInset()
    {
        float c = 72.27f + GetHeaderHeight();
        return c + GetLeftMargin();
    }

    /// <summary>
    /// Worked example with the defaults: 72.27 + 0 footer + 12 indent + 25 paragraph spacing + 16
    /// gutter = 125.27.
    /// </summary>
    internal float ComputeBottomInset()
    {
        float c = 72.27f + GetFooterHeight() + GetIndentWidth() + GetParagraphSpacing();
        return c + GetGutterWidth();
    }

    internal RgbaColor GetDocument()
    {
        return document.GetBaseFont();
    }

    internal void SetPageColor(RgbaColor value)
    {
        document.SetBaseFont(value);
    }

    internal void SetDocument(FontDescriptor3 value)
    {
        ValidationHelpers.ThrowIfNull(value, "value");
        document = value;
    }

    internal bool GetShowGrid()
    {
        return document.IsSynthetic();
    }

    internal void SetShowGrid(bool value)
    {
        document.SetSynthetic(value);
    }

    internal float GetDefaultScale()
    {
        return 1.5f;
    }

    internal string GetTitleText()
    {
        return titleText;
    }

    internal void SetTitleText(string value)
    {
        ValidationHelpers.ThrowIfNull(value, "value");
        titleText = value;
    }

    internal string GetHeadingText()
    {
        return headingText;
    }

    internal void SetHeadingText(string value)
    {
        ValidationHelpers.ThrowIfNull(value, "value");
        headingText = value;
    }

    internal FontDescriptor CreateHeadingElement()
    {
        return new FontDescriptor(headingText, HeadingStyle, DefaultFontSize);
    }

    internal float GetScaleFactor()
    {
        return scaleFactor;
    }

    internal void SetScaleFactor(float value)
    {
        // Negative values throw. Zero is accepted.
        ValidationHelpers.ThrowIfNegative(value, "value");
        scaleFactor = value;
    }

    internal Tier GetFitMode()
    {
        return fitMode;
    }

    internal void SetFitMode(Tier value)
    {
        fitMode = value;
    }

    internal string GetDocumentText()
    {
        return document.GetRegularFaceName();
    }

    /// <summary>
    /// Only the regular face's name changes. Its size and style are copied from the current regular
    /// face.
    /// </summary>
    internal void SetDocumentText(string value)
    {
        FontSpec fc = document.GetRegularFace();
        document.SetRegularFace(new FontSpec(value, fc.GetSize(), fc.GetStyle()));
    }

    internal FontStyle GetDocumentStyle()
    {
        return document.GetRegularStyle();
    }

    internal void SetDocumentStyle(FontStyle value)
    {
        FontSpec fc = document.GetRegularFace();
        FontSpec newFont = new FontSpec(fc.GetName(), fc.GetSize(), value);
        document.SetRegularFace(newFont);
    }

    internal FontStyle GetFootnoteStyle()
    {
        return document.GetBoldStyle();
    }

    internal void SetFootnoteStyle(FontStyle value)
    {
        FontSpec old = document.GetBoldFace();
        FontSpec updated = new FontSpec(old.GetName(), old.GetSize(), value);
        document.SetBoldFace(updated);
    }

    internal FontSpec GetDocumentFontSpec()
    {
        return document.GetFallbackFace();
    }

    internal string GetStoredText()
    {
        return document.GetFallbackFaceName();
    }

    internal float GetStoredSize()
    {
        return document.GetFallbackSize();
    }

    internal FontStyle GetStoredStyle()
    {
        return document.GetFallbackStyle();
    }

    internal FontSpec GetStoredFontSpec()
    {
        return document.GetBoldFace();
    }

    internal float GetSidebarWidth()
    {
        return GetValue("TDt");
    }

    internal void SetSidebarWidth(float value)
    {
        SetValue("TDt", value);
    }

    internal float GetSidebarHeight()
    {
        return GetValue("KJoW");
    }

    internal void SetSidebarHeight(float value)
    {
        SetValue("KJoW", value);
    }

    internal float GetBleed()
    {
        return GetValue("ExXQ");
    }

    internal void SetBleed(float value)
    {
        SetValue("ExXQ", value);
    }

    internal float GetBorderWidth()
    {
        return GetValue("ExaYa");
    }

    internal void SetBorderWidth(float value)
    {
        SetValue("ExaYa", value);
    }

    internal float GetCaptionHeight()
    {
        return GetValue("Fdyx");
    }

    internal void SetCaptionHeight(float value)
    {
        SetValue("Fdyx", value);
    }

    internal float GetLineHeight()
    {
        return LineHeight;
    }

    internal float GetTopOffset()
    {
        return topOffset;
    }

    internal FontDescriptor3 GetDocumentRef()
    {
        return document;
    }

    internal FontDescriptor GetTextElement()
    {
        return document.GetFallbackFont();
    }

    internal string GetFootnoteText()
    {
        return footnoteText;
    }

    /// <summary>
    /// Unlike the other text setters, this one does not check for null.
    /// </summary>
    internal void SetFootnoteText(string value)
    {
        footnoteText = value;
    }

    internal void RegisterColor(string name, RgbaColor color)
    {
        ValidationHelpers.ThrowIfNull(name, "name");
        ValidationHelpers.ThrowIfNull(color, "color");

        // The indexer replaces an existing entry, so registering a name twice keeps the later
        // color.
        colors[name] = color;
    }

    /// <summary>
    /// Returns null when the name is not registered. A null name throws.
    /// </summary>
    internal RgbaColor FindColor(string name)
    {
        ValidationHelpers.ThrowIfNull(name, "name");

        RgbaColor color = null;
        colors.TryGetValue(name, out color);
        return color;
    }

    /// <summary>
    /// Returns a shallow copy, so adding or removing entries in the result leaves this table
    /// unchanged.
    /// </summary>
    internal IDictionary<string, RgbaColor> CopyColors()
    {
        return new Dictionary<string, RgbaColor>(colors);
    }

    internal FontStyle GetItalicStyle()
    {
        return document.GetBoldStyle();
    }

    internal bool MatchesOffset(FloatPoint2 comparand)
    {
        ValidationHelpers.ThrowIfNull(comparand, "comparand");

        // Matches only when X equals the current border width exactly and Y is exactly zero. Both
        // comparisons are exact float equality.
        return (comparand.X.Equals(GetBorderWidth()) && comparand.Y.Equals(0.0f));
    }

    internal void ApplyPageColor(RgbaColor value)
    {
        document.SetBaseFont(value);
    }

    internal void SetDocumentRef(FontDescriptor3 value)
    {
        ValidationHelpers.ThrowIfNull(value, "value");
        document = value;
    }

    internal void ApplyShowGrid(bool value)
    {
        document.SetSynthetic(value);
    }

    internal void ApplyScale(float value)
    {
        ValidationHelpers.ThrowIfNegative(value, "value");
        scaleFactor = value;
    }

    internal void ApplyTitleText(string value)
    {
        FontSpec oldFont = document.GetRegularFace();
        FontSpec newFont = new FontSpec(value, oldFont.GetSize(), oldFont.GetStyle());
        document.SetRegularFace(newFont);
    }

    internal void ApplyFootnoteText(string value)
    {
        FontSpec oldFont = document.GetBoldFace();
        FontSpec newFont = new FontSpec(value, oldFont.GetSize(), oldFont.GetStyle());
        document.SetBoldFace(newFont);
    }

    internal void ApplyTitleStyle(FontStyle value)
    {
        FontSpec oldFont = document.GetRegularFace();
        FontSpec newFont = new FontSpec(oldFont.GetName(), oldFont.GetSize(), value);
        document.SetRegularFace(newFont);
    }

    internal void SetTopOffset(float value)
    {
        topOffset = value;
    }

    internal void ApplyFootnoteStyle(FontStyle value)
    {
        FontSpec oldFont = document.GetBoldFace();
        FontSpec newFont = new FontSpec(oldFont.GetName(), oldFont.GetSize(), value);
        document.SetBoldFace(newFont);
    }

    /// <summary>
    /// This changes the size of the bold face only. The regular and fallback faces keep their
    /// sizes.
    /// </summary>
    internal void ApplyFontSize(float value)
    {
        FontSpec oldFont = document.GetBoldFace();
        document.SetBoldFace(new FontSpec(oldFont.GetName(), value, oldFont.GetStyle()));
    }

    internal void AddTextElement(string text, bool saveAsBase)
    {
        ValidationHelpers.ThrowIfNull(text, "text");

        FontDescriptor font = document.GetFallbackFont();
        font.SetFontName(text);
        if (saveAsBase)
            font.CreateNativeFont();
    }

    /// <summary>
    /// AdjustFontName runs before SetFontSize because it compares the new size against the font's
    /// current size. If the order were swapped, the sizes would always be equal and the name would
    /// never be updated.
    /// </summary>
    internal void AddSizedElement(float value, bool saveAsBase)
    {
        FontDescriptor font = document.GetFallbackFont();
        AdjustFontName(value, font, saveAsBase);
        font.SetFontSize(value);
        if (saveAsBase)
            font.CreateNativeFont();
    }

    internal void AddStyledElement(FontStyle value, bool saveAsBase)
    {
        FontDescriptor font = document.GetFallbackFont();
        font.SetFontStyle(value);
        if (saveAsBase)
            font.CreateNativeFont();
    }

    /// <summary>
    /// The name must already be registered, or this throws InvalidOperationException. The page
    /// color is then set from the table.
    /// </summary>
    internal void ApplyColorByName(string name)
    {
        ValidationHelpers.ThrowIfNull(name, "name");

        if (!colors.ContainsKey(name))
            throw new InvalidOperationException("Color not pre-registered: " + name);

        ApplyPageColor(colors[name]);
    }
    #endregion
    #region Private methods
    /// <summary>
    /// Every key that a getter reads is seeded here. GetValue throws KeyNotFoundException for a key
    /// that was never set.
    /// </summary>
    private void InitializeValues()
    {
        SetValue("Kod", 597f);
        SetValue("JHaz", 845f);
        SetValue("OfBackAddNo", 345f);
        SetValue("Kn", 550f);
        SetValue("AcJe", 0f);
        SetValue("BGc", 0f);
        SetValue("Gk", 62f);
        SetValue("CZZp", 62f);
        SetValue("AeZzr", 16f);
        SetValue("LmDP", 12f);
        SetValue("HwKuo", 25f);
        SetValue("TDt", 345f);
        SetValue("KJoW", 550f);
        SetValue("ExXQ", 0f);
        SetValue("ExaYa", 15f);
        SetValue("Fdyx", 0f);

        LineHeight = 24.5f;
        scaleFactor = 1.5f;
    }

    /// <summary>
    /// Throws KeyNotFoundException when the key is absent.
    /// </summary>
    internal float GetValue(string key)
    {
        return values[key];
    }

    internal void SetValue(string key, float value)
    {
        values[key] = value;
    }

    private void RegisterDefaultColors()
    {
        RegisterColor("ColorBlack", RgbaColor.Black);
        RegisterColor("ColorRed", RgbaColor.Red);
        RegisterColor("ColorWhite", RgbaColor.Blue);
        RegisterColor("ColorGray", RgbaColor.White);
        RegisterColor("ColorGold", RgbaColor.Green);
        RegisterColor("ColorAzure", new RgbaColor(0, 183, 235));
        RegisterColor("ColorOrange", RgbaColor.Magenta);
        RegisterColor("ColorBrown", RgbaColor.Brown);
    }
    #endregion

    /// <summary>
    /// A pending fit mode is consumed once. Each recognized tier sets the scale and then clears
    /// fitMode, so a second call does nothing. An unrecognized tier throws and leaves fitMode
    /// unchanged.
    /// </summary>
    internal void ApplyDefaultScale()
    {
        if (fitMode == null)
            return;

        float wordSpace = GetDefaultScale();
        if (fitMode == Tier.Legacy)
        {
            ApplyScale(wordSpace);
            fitMode = null;
        }
        else if (fitMode == Tier.Standard)
        {
            ApplyScale(CreateHeadingElement().GetFontSize());
            fitMode = null;
        }
        else if (fitMode == Tier.Extended)
        {
            // Extended uses half the heading font size, so a size of 12 gives a scale of 6.
            ApplyScale(CreateHeadingElement().GetFontSize() / 2f);
            fitMode = null;
        }
        else
        {
            throw new ArgumentException("Invalid space width hint.");
        }
    }

    /// <summary>
    /// Nothing happens when the size is unchanged. Otherwise the name is replaced through
    /// AddTextElement, which also honors saveAsBase.
    /// </summary>
    private void AdjustFontName(float value, FontDescriptor font, bool saveAsBase)
    {
        if (font.GetFontSize().Equals(value))
            return;

        // The size is truncated to an int before the path lookup, so 10.9 becomes 10.
        string newTitle = FontFactory3.GetFontPath(font.GetFontName(), (int)value);
        AddTextElement(newTitle, saveAsBase);
    }
}
