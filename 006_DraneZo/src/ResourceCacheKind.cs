/// <summary>
/// Enumeration of fifteen resource cache categories, numbered contiguously from ColorSpaces at zero
/// to NotResolvedNewTtfFonts at fourteen.
/// </summary>
internal enum ResourceCacheKind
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
	NotResolvedNewTtfFonts = 14,
}
