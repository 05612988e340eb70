/// <summary>
/// Metadata section with a get and set pair for a border value of type lvc.
/// </summary>
internal interface IBorderedElement : IMetadataSection
{
	lvc GetBorder();

	void SetBorder(lvc value);
}
