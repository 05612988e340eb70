/// <summary>
/// File source type (for lazy IO)
/// </summary>
internal enum ResourceKind
{
    /// <summary>
    /// Color spaces file
    /// </summary>
    ColorSpaces = 0,

    /// <summary>
    /// Caches file
    /// </summary>
    Caches = 1,

    /// <summary>
    /// Predefined CMaps
    /// </summary>
    PredefinedCMaps = 2,

    /// <summary>
    /// XPS Font file
    /// </summary>
    NewTtfFonts = 3,

    /// <summary>
    /// Saved XPS font. Some of XPS TTF fonts are saved in resource file fonts.dat
    /// </summary>
    SavedNewTtfFonts = 4,

    /// <summary>
    /// Temporary XPS font files
    /// </summary>
    PreSavedNewTtfFonts = 5,

    /// <summary>
    /// Encoding file.
    /// </summary>
    Encoding = 6,

    /// <summary>
    /// XObject.
    /// </summary>
    XObject = 7,

    /// <summary>
    /// Font encoded streams
    /// </summary>
    FontEncodedStreams = 8,

    /// <summary>
    /// Values 9 through 13 have no summary. Every value is explicit, so inserting a member does not
    /// shift the existing numbers.
    /// </summary>
    Ifonts = 9,

    StandardIFont = 10,

    Ipdffonts = 11,

    /// <summary>
    /// Numbering runs from 0 to 14 with no gaps and no duplicates.
    /// </summary>
    ParsedContents = 12,

    CommandParameter = 13,

    /// <summary>
    /// Not resolved XPS font (via substitution log file)
    /// </summary>
    NotResolvedNewTtfFonts = 14
}
