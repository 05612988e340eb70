/*
 * Contracts for text handling: font lookup by name, value formatting, glyph id reading, text
 * sources, width measurement, lookups between uint keys and int values in both directions, font
 * resource listing, and a large formatted-text interface. The formatted-text contract builds
 * content as Token runs and holds style flags and metrics. It also exposes layout steps such as
 * Measure, Arrange, Justify and Align.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IFontLookup2
{
    /// <summary>
    /// Returns a width measurer rather than a font object, so callers reach MeasureWidth through
    /// the lookup result.
    /// </summary>
    IWidthMeasurer FindFont(string name);
}

/// <summary>
/// Generic over the value type T while also extending IFormatProvider2, so each implementation
/// formats one value type.
/// </summary>
internal interface IValueFormatter<T> : IFormatProvider2
{
    string Format(T value, FormatProvider provider);
}

/// <summary>
/// Glyph ids come back as 16-bit ushort values from 0 to 65535, whether read from an element or by
/// a node's name. The checksum is a 64-bit ulong.
/// </summary>
internal interface IGlyphIdReader
{
    ushort ReadGlyphId(Element2 element);
    ushort ReadGlyphIdByName(DomNode node);
    ulong GetChecksum();
}

internal interface ITextSource2
{
    string GetFontName();
    string GetText();
    string GetLanguage();
    IIndexedNamedCollection GetMetrics();
}

internal interface IWidthMeasurer
{
    double MeasureWidth(IWidthMeasure text);
}

/// <summary>
/// Overload resolution picks the Assign form from the argument's static type. Assign(id, 'A') binds
/// the char overload, Assign(id, 5u) the uint one, Assign(id, 5) the int one and Assign(id, 5L) the
/// long one.
/// </summary>
internal interface IObjectIdMap : IIdTable
{
    string NameOf(uint id);
    List<int> GetValues(uint id);
    int GetSlot(uint id);
    uint GetKey(List<int> values);
    uint GetKeyFromIndex(int index);
    List<uint> GetKeys(List<int> values);
    /// <summary>
    /// The two GetKeys overloads differ in their lookup input: the other takes a whole list of
    /// ints, this one a single int. Both return a list of uint keys.
    /// </summary>
    List<uint> GetKeys(int value);
    void Assign(uint id, int value);
    void Assign(uint id, uint value);
    void Assign(uint id, char value);
    void Assign(uint id, long value);
    void Assign(uint id, List<int> values);
    void Assign(uint id, int[] values);
    void Append(uint id, int value);
    void Append(uint id, List<int> values);
}

internal interface IFontResources
{
    IFormattingOptions[] GetFontEntries();
    DraneZo.Text.Font[] GetLoadedFonts();
}

/// <summary>
/// Run-building methods such as AddRun, AddText, AddSpace, MergeRuns and CreateRun return a Token.
/// The runs are also read and replaced as lists through GetRuns, SetRuns and GetChildRuns.
/// </summary>
internal interface IFormattedText
{
    string GetFontName();
    void SetFontName(string name);
    string GetFontFamily();
    void SetFontFamily(string family);
    string GetLanguage();
    void SetLanguage(string language);
    void ApplyStyle(TextAlignment2 alignment);
    Token AddPositionedRun(float x, float y, float width, float height, float baseline, float advance, TextStyle style);
    Token AddRun(float width, TextStyle style, bool isSpace);
    Token AddRunAt(float x, float y, TextStyle style, bool isSpace);
    Token AddTextRun(float x, float y, string text, TextStyle style);
    void AppendText(string text, TextStyle style);
    Token AddText(string text, float x, float y, IFactory factory);
    Token AddText(string text, IFactory factory);
    Token AddSpace(float x, float y, float width);
    Token AddSpace(float x, float y, float width, float height);
    void SetLayout(TextLayout.LayoutKind kind);
    void SetBorder(BorderInfo border);
    void SetRuns(List<Token> runs);
    Token InsertRunAfter(TextNode node, Token run);
    Token MergeRuns(IList<Token> runs);
    Token CombineRuns(IList<Token> runs);
    Token CreateRun(string text);
    void RemoveRun(Token run);
    TextStyle GetStyle(string name);
    IDictionary<string, TextStyle> GetStyles();
    TextLayout GetLayout();
    TextLayout.LayoutKind GetLayoutKind();
    FontInfo GetFont();
    int GetLineCount();
    void SetLineCount(int count);
    List<Token> GetRuns();
    TextColor GetColor();
    int GetIndent();
    BackgroundInfo GetBackground();
    float GetFontSize();
    FontStyle GetFontStyle();
    void ResetStyle();
    /// <summary>
    /// Style flags come in Is and Set pairs, except IsHidden, which has no setter in this
    /// interface.
    /// </summary>
    bool IsBold();
    void SetBold(bool value);
    bool IsItalic();
    void SetItalic(bool value);
    bool IsUnderline();
    void SetUnderline(bool value);
    bool IsStrikeout();
    void SetStrikeout(bool value);
    bool IsSuperscript();
    void SetSuperscript(bool value);
    bool IsSubscript();
    void SetSubscript(bool value);
    bool IsHidden();
    bool IsCapitalized();
    void SetCapitalized(bool value);
    void Normalize();
    void SetNoWrap(bool value);
    void Reset();
    void Flush();
    /// <summary>
    /// Several setters take a trailing bool named relative: SetOffset, SetIndentLevel, SetFontSize
    /// and SetIndentation.
    /// </summary>
    void SetOffset(float x, float y, bool relative);
    TextAlignment2 GetAlignment();
    TextLayout GetEffectiveLayout();
    void Measure();
    void Arrange();
    TextAlignment2 GetDefaultParagraphStyle();
    void SetDefaultParagraphStyle(TextAlignment2 style);
    void SetPreserveSpaces(bool value);
    TextStyle GetTextStyle();
    void SetTextStyle(TextStyle style);
    void SetIndentLevel(int level, bool relative);
    void Compact();
    void Justify();
    bool IsJustified();
    void SetTabStops(MeasureList tabStops);
    void SetBorders(MeasureList borders);
    IList<Token> GetChildRuns();
    void ClearChildRuns();
    float GetAscent();
    void SetAscent(float value);
    float GetDescent();
    float GetLeading();
    void SetLeading(float value);
    float GetSpaceWidth();
    void SetSpaceWidth(float value);
    float GetCharWidth(string text);
    void SetCharWidth(string text, float width);
    bool IsWrapped();
    void SetWrapped(bool value);
    FontInfo GetFontStyleInfo();
    void SetFont(FontInfo font);
    FontInfo GetHeadingFont();
    void SetHeadingFont(FontInfo font);
    SizeF GetSize();
    void SetSize(SizeF size);
    FontInfo GetFallbackFont();
    bool IsFrozen();
    void SetFrozen(bool value);
    FontStyle GetEmphasis();
    void SetEmphasis(FontStyle style);
    void SetNamedFlag(string name, bool value);
    void SetFontSize(float size, bool relative);
    void SetWeight(float weight);
    void SetEmphasisFlag(FontStyle style, bool value);
    void SetAlias(string alias);
    void ClearStyles();
    void SetVisible(bool value);
    void AddChild(Token run);
    /// <summary>
    /// Validate, Commit and Rollback are declared together; nothing in the interface enforces
    /// calling one before another.
    /// </summary>
    void Validate();
    void Commit();
    void Rollback();
    TextSpan GetSpan();
    bool IsComplete();
    void SetComplete(bool value);
    void SetIndentation(float value, bool relative);
    void SetHangingIndent(float value);
    void Invalidate();
    float GetMarginTop();
    float GetMarginBottom();
    float GetMarginLeft();
    void SetOptions(TextOptions options);
    TextSelection GetSelection();
    void SetSelection(TextSelection selection);
    bool HasSelection();
    bool MatchesFont(FontInfo font);
    bool IsHighlighted();
    void SetHighlighted(bool value);
    BreakList GetLineBreaks();
    BreakList GetWordBreaks();
    bool IsLocked();
    void SetLocked(bool value);
    bool IsMultiline();
    void SetMultiline(bool value);
    void Align();
    void ResetAlignment();
    /// <summary>
    /// Returns Token runs as a List for the given text under the given font.
    /// </summary>
    List<Token> SplitText(string text, FontInfo font);
    TextWrapper GetWrapper();
    void SetWrapper(TextWrapper wrapper);
}
