/// <summary>
/// Resource categories numbered from zero in declaration order, so inserting or reordering members
/// shifts every later value.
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
