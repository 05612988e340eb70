/// <summary>
/// Values are implicit and start at zero, so inserting a member shifts every later value.
/// </summary>
internal enum ResourceKind2
{
    ColorSpaces,
    Caches,
    PredefinedCMaps,
    NewTtfFonts,
    SavedNewTtfFonts,
    PreSavedNewTtfFonts,
    Encoding,
    XObject,
    FontEncodedStreams,
    Ifonts,
    StandardIFont,
    Ipdffonts,
    ParsedContents,
    CommandParameter,
    NotResolvedNewTtfFonts
}
