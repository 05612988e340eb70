/// <summary>
/// Returns the font files this source holds, as an array.
/// </summary>
internal interface IPathSegmentSource
{
	FontFile2[] GetFontFiles();
}
