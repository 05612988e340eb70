/// <summary>
/// Picks a font match for a requested descriptor from an array of candidate descriptors.
/// </summary>
internal interface IFontMapper {
	FontMatch MapFont(FontDescriptor[] candidates, FontDescriptor requested);
}
