/// <summary>
/// Names the properties a text run can carry, from language and font styling to spelling and
/// smart-tag state, with values from 0 in declaration order, so ComplexScriptFont is last at 25.
/// </summary>
enum TextRunProperty {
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

    ComplexScriptFont,
}
