/// <summary>
/// Supplies its content as an array of zcn sections.
/// </summary>
internal interface ISectionProvider
{
	zcn[] GetSections();
}
