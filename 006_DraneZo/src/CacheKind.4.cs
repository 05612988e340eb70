/// <summary>
/// Numbers fifteen cache categories from 0 to 14, covering color spaces, CMaps, TrueType font
/// stages, encodings, XObjects, parsed contents and command parameters.
/// </summary>
internal enum CacheKind
{
    ColorSpaces = 0,
    Caches = 1,
    PredefinedCMaps = 2,
    NewTtfFonts = 3,
    SavedNewTtfFonts = 4,
    PreSavedNewTtfFonts = 5,
    Encoding = 6,
    XObject = 7,
    FontEncodedStreams = 8,
    Ifonts = 9,
    StandardIFont = 10,
    Ipdffonts = 11,
    ParsedContents = 12,
    CommandParameter = 13,
    NotResolvedNewTtfFonts = 14
}
