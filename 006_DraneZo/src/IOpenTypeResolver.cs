/// <summary>
/// Resolves text into a TextRunResult under SubsetSettings, and checks whether a glyph has a named
/// feature in GPOS or GSUB.
/// </summary>
internal interface IOpenTypeResolver
{
	TextRunResult ResolveResource(string text, SubsetSettings settings);

	bool HasFeature(int glyphIndex, string feature, OpenTypeTable table);
}
