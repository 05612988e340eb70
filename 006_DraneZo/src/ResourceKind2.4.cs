/// <summary>
/// Kinds of resource collection, numbered 0 to 14 in declaration order.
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
