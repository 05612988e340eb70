/// <summary>
/// Text run property keys numbered 0 to 25 in the order listed, so inserting or reordering members
/// shifts every later value.
/// </summary>
internal enum TextRunProperty
{
    AlternativeLanguage,
    Bold,
    Baseline,
    BookmarkLinkTarget,
    Capitalization,
    IsDirty,
    HasSpellingError,
    Italics,
    Kerning,
    Kumimoji,
    Language,
    NoProofing,
    NormalizeHeights,
    SmartTagsClean,
    SmartTagID,
    Spacing,
    Strikethrough,
    FontSize,
    Underline,
    Fill,
    Outline,
    HighlightColor,
    LatinFont,
    EastAsianFont,
    SymbolFont,
    ComplexScriptFont
}
