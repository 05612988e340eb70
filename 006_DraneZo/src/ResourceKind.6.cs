/// <summary>
/// Fifteen resource categories numbered by declaration order, from ColorSpaces at 0 to
/// NotResolvedNewTtfFonts at 14.
/// </summary>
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
