/*
 * Lists resource categories; the fifteen members take implicit values from 0 (ColorSpaces) to 14
 * (NotResolvedNewTtfFonts), so reordering them changes those values.
 */
using System.Resources;

internal enum ResourceKind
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
