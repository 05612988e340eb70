/// <summary>
/// Four plain string fields for title, author, subject and keywords, with no logic.
/// </summary>
internal sealed class MetadataFields
{
	internal string Title;

	internal string Author;

	internal string Subject;

	internal string Keywords;
}
