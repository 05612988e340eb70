/// <summary>
/// Names text run properties, from bold, italics, underline and strikethrough to language, proofing
/// and spelling state, kerning, fill, outline and highlight. It also has four font slots: Latin,
/// East Asian, symbol and complex script.
/// </summary>
internal enum RunProperty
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
