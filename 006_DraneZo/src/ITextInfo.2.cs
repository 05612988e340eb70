/// <summary>
/// Supplies a title, a description and one further info object.
/// </summary>
internal interface ITextInfo
{
	string GetTitle();

	string GetDescription();

	ebq GetInfo();
}
