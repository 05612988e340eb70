/// <summary>
/// Text run properties numbered 0 to 25: formatting such as bold, italics and kerning, language and
/// proofing markers, font size, fill, outline, highlight, and Latin, East Asian, symbol and
/// complex-script fonts.
/// </summary>
internal enum TextRunProperty
{
    AlternativeLanguage = 0,
    Bold = 1,
    Baseline = 2,
    BookmarkLinkTarget = 3,
    Capitalization = 4,
    IsDirty = 5,
    HasSpellingError = 6,
    Italics = 7,
    Kerning = 8,
    Kumimoji = 9,
    Language = 10,
    NoProofing = 11,
    NormalizeHeights = 12,
    SmartTagsClean = 13,
    SmartTagID = 14,
    Spacing = 15,
    Strikethrough = 16,
    FontSize = 17,
    Underline = 18,
    Fill = 19,
    Outline = 20,
    HighlightColor = 21,
    LatinFont = 22,
    EastAsianFont = 23,
    SymbolFont = 24,
    ComplexScriptFont = 25,
}
