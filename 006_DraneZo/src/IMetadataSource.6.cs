/// <summary>
/// Read-only title, author and keywords, plus a settings lookup table.
/// </summary>
internal interface IMetadataSource
{
	string GetTitle();

	string GetAuthor();

	string GetKeywords();

	ILookupTable GetSettings();
}
