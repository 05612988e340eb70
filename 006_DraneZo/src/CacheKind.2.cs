/// <summary>
/// Enumerates kinds of cached item. The members are numbered 0 to 14 in declaration order, so
/// reordering or inserting a member changes the numeric values of the members after it.
/// </summary>
internal enum CacheKind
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
